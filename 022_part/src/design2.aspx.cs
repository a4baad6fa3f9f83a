/*
 * Code-behind for the design2 page; its OnInit only calls the base Page.
 */
using System;

public partial class livechat2_design2_aspx : System.Web.UI.Page
{
    protected override void OnInit(EventArgs e)
    {
        base.OnInit(e);
    }
}
