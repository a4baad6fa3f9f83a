using System.Web.UI;

public partial class dashboard_config_misc_idlepolicy : System.Web.UI.Page
{

}
