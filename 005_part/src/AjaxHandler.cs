/*
 * Adds read-write ASP.NET session state access to the inherited ChatAjaxHandler behavior.
 */
using System.Web;
using SydeLio;
using System.Web.SessionState;

public class AjaxHandler: ChatAjaxHandler, IRequiresSessionState
{

    public AjaxHandler()
    {
    }
}
