/*
 * Code-behind for a dashboard page that loads agents and departments on each load, offers a
 * seven-day chat chart to Ajax callers, and replaces the license in two steps. Upload_Click checks
 * and stages a '.lic' file, then shows the confirmation panel; Replace_Click copies the staged
 * file over the active license and hides the panel again.
 */
using System;
using System.Web.UI;
using SydeLio;
using SydeLioSubsite;

public partial class dashboard_home : System.Web.UI.Page
{
    private SydeLioAgent[] agents;

    private SupportDepartment[] deps;

    private string _errmsg;

    protected override void OnInit(EventArgs e)
    {
        base.OnInit(e);
        SydeLioAjax.Register(this);
    }

    [SydeLioAjaxMethodAttribute]
    public string[] LoadChartChats()
    {
        DateTime today = DateTime.Now.Date;
        // Both ends use today's midnight, so the time of the request never shifts the window; on
        // the 10th it runs from the 3rd to the 10th.
        var start = today.AddDays(-7);
        var end = DateTime.Now.Date;

        var ss = new SubsiteService();
        return ss.LoadChartChats(null, start, end);
    }

    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);

        var ss = new SubsiteService();

        agents = ss.LoadAgents(null);
        deps = ss.LoadDepartments(null);
    }


    protected void Upload_Click(object sender, EventArgs e)
    {
        if (!this.uploader.HasFile)
        {
            _errmsg = "Please choose file";
            return;
        }

        // Lowercasing makes the extension check case-insensitive, so 'KEY.LIC' passes.
        string fileName = uploader.FileName.ToLower();
        if (!fileName.EndsWith(".lic"))
        {
            _errmsg = "Please upload sydelio '.lic' file";
            return;
        }

        // The upload is staged under a fixed name, so each upload replaces the previous
        // unconfirmed one; the active sydelio.lic is untouched until Replace.
        string dataDir = Server.MapPath("~/App_Data");
        string oldFile = System.IO.Path.Combine(dataDir, "sydelio_upload.lic");

        if (System.IO.File.Exists(oldFile))
        {
            System.IO.File.Delete(oldFile);
        }

        uploader.SaveAs(oldFile);
        phuploaded.Visible = true;
    }

    protected void Replace_Click(object sender, EventArgs e)
    {
        string dataDir = Server.MapPath("~/App_Data");

        string oldFile = System.IO.Path.Combine(dataDir, "sydelio_upload.lic");
        string renewFile = System.IO.Path.Combine(dataDir, "sydelio.lic");

        // With no staged file nothing is copied and no message is set, yet the panel is still
        // hidden.
        if (System.IO.File.Exists(oldFile))
        {
            // The overwrite flag lets the copy replace an existing active license.
            System.IO.File.Copy(oldFile, renewFile, true);
            if (System.IO.File.Exists(oldFile))
            {
                System.IO.File.Delete(oldFile);
            }

            _errmsg = "License file has been overridden.";
        }

        phuploaded.Visible = false;

    }

}
