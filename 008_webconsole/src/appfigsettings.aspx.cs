/*
 * Page code-behind that adds nothing to the load step; OnLoad only calls the base Page handler.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using System.Web.UI.WebControls;


using SydeLio;
using System.DirectoryServices;

using System.Web.UI;




public partial class webconsole_uploader_aspx : System.Web.UI.Page {



    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);

    }
}
