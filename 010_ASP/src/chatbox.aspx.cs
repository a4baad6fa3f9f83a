using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;

public partial class chatbox : ChatApiPage
{
}
