// Stand-in for the small MVC-on-WebForms framework the dashboard is built on (LorriVexFrameworks.MVC),
// written for this project from its callers: a request for a controller's .ascx is served by the page
// MasterPage.aspx of the same folder, which hosts the controller.
using System.Web;
using System.Web.Compilation;
using System.Web.UI;

namespace LorriVexFrameworks.MVC
{
    /// <summary>A user control served at its own URL inside a master page.</summary>
    public class Controller : UserControl
    {
    }

    /// <summary>A page that hosts the controller of the request.</summary>
    public interface IMVCMasterPage
    {
        void Initialize(Controller control, HttpContext context);
    }

    /// <summary>
    /// Serves a request for a controller's .ascx: loads the controller, hands it to MasterPage.aspx of
    /// the same folder and lets that page answer.
    /// </summary>
    public class ControllerHandlerFactory : IHttpHandlerFactory
    {
        public IHttpHandler GetHandler(HttpContext context, string requestType, string url, string pathTranslated)
        {
            string path = context.Request.AppRelativeCurrentExecutionFilePath;
            string master = VirtualPathUtility.GetDirectory(path) + "MasterPage.aspx";
            var page = (Page)BuildManager.CreateInstanceFromVirtualPath(master, typeof(Page));
            var control = (Controller)page.LoadControl(path);
            ((IMVCMasterPage)page).Initialize(control, context);
            return page;
        }

        public void ReleaseHandler(IHttpHandler handler)
        {
        }
    }
}
