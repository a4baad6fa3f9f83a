using System;
using System.Web;

/// <summary>
/// Base of the dashboard controls: each is served at its own .ascx URL inside MasterPage.aspx. Title
/// becomes the page title; Alert shows a message when the page loads.
/// </summary>
public class SydeLioController : LorriVexFrameworks.MVC.Controller
{
    public string Title { get; set; }

    protected override void OnPreRender(EventArgs e)
    {
        base.OnPreRender(e);
        if (Title != null) Page.Title = Title;
    }

    public void Alert(string message)
    {
        Page.ClientScript.RegisterStartupScript(typeof(SydeLioController), "alert" + Guid.NewGuid(),
            "alert(" + SydeLio.ChatWebUtility.EncodeJScriptString(message) + ");", true);
    }
}
