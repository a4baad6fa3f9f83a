/*
 * Exposes the chat Ajax handler with session state enabled.
 */
using System.Web;
using System.Web.SessionState;
using System.Web.Security;
using SydeLio;


public class AjaxHandler : ChatAjaxHandler, IRequiresSessionState
{
}
