/*
 * Exposes the inherited ChatAjaxHandler behavior as a handler with read-write session state.
 */
using System.Web;
using System.Web.SessionState;
using SydeLio;

public class AjaxHandler : ChatAjaxHandler, IRequiresSessionState
{
    public AjaxHandler()
    {
    }
}
