/// <summary>
/// Reuses the base chat handler unchanged, marked so ASP.NET grants it read-write session state.
/// </summary>
public class AjaxHandler : SydeLio.ChatAjaxHandler, System.Web.SessionState.IRequiresSessionState
{
}
