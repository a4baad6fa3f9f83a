namespace ASP
{
    /// <summary>
    /// The application class: what a compiled Global.asax stands for. Every compiled page casts
    /// Context.ApplicationInstance to it; the site maps /global.asax to it (bin/global.asax.compiled).
    /// </summary>
    public class global_asax : global::System.Web.HttpApplication
    {
    }
}
