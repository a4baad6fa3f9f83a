/// <summary>
/// Reuses the inherited handler's behaviour unchanged, adding only read-write ASP.NET session state
/// access for its requests.
/// </summary>
public class AjaxHandler : SydeLio.ChatAjaxHandler, System.Web.SessionState.IRequiresSessionState {
    
    public AjaxHandler() {
    }
}
