/*
 * Renders a chats-per-agent chart panel. The page embeds a list of preset date ranges and a
 * default seven-day window, and one Ajax method lets the client fetch chart data for a chosen
 * range. OnInit sets the default window (date1, date2), builds the option list from it, and
 * registers the control with SydeLioAjax. The render method then writes resource text mixed with
 * range, date1 and date2, so those fields must be set before rendering. LoadChartAgentsChats
 * parses the two date strings the client sends and passes them, with authinfo, to SubsiteService.
 */
using System;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using SydeLio;
using SydeLioSubsite;


namespace ASP
{
[System.Runtime.CompilerServices.CompilerGlobalScope]
public class dashboard_chart_agent_ascx : SydeLioController
{
	/// <summary>
	/// One service instance per control, used only by LoadChartAgentsChats.
	/// </summary>
	SubsiteService service = new SubsiteService();
	string authinfo;

	/// <summary>
	/// Start and end of the default window, as yyyy/MM/dd text; both are also written into the
	/// rendered page.
	/// </summary>
	string date1;
	string date2;

	/// <summary>
	/// Holds the option elements built by BuildRange; it stays empty until OnInit runs.
	/// </summary>
	string range = "";

	protected override void OnInit(EventArgs e)
	{
		base.OnInit(e);
		Title = "Agents chats";
		// The default window is seven days including today: today minus 6 through today.
		date1 = DateTime.Now.AddDays(-6).ToString("yyyy/MM/dd");
		date2 = DateTime.Now.ToString("yyyy/MM/dd");
		// BuildRange reads date1 and date2, so it must run after both are set.
		BuildRange();
		Account acc = SiteUtility.GetCurrentAccount(true);
		// Registration is what lets the client call the methods marked SydeLioAjaxMethod.
		SydeLioAjax.Register(this);
	}

	[SydeLioAjaxMethod]
	public string[] LoadChartAgentsChats(string dtstartstring, string dtendstring)
	{
		// Convert.ToDateTime gives DateTime.MinValue for a null string and throws FormatException
		// for text it cannot parse, so bad input fails before the service is called.
		DateTime dt1 = Convert.ToDateTime(dtstartstring), dt2 = Convert.ToDateTime(dtendstring);
		return service.LoadChartAgentsChats2(authinfo, dt1, dt2);
	}

	private void BuildRange()
	{
		// Gives 0 for Sunday through 6 for Saturday, which is the number of days back to the most
		// recent Sunday.
		int intDay = DayInWeek(DateTime.Now.DayOfWeek);
		DateTime datNow = DateTime.Now;
		// The month start is found by formatting year and month, appending "/01" and parsing the
		// result back.
		DateTime datMonthStart = Convert.ToDateTime(datNow.ToString("yyyy/MM") + "/01");
		// The day before the month start is the last day of the previous month, and its year and
		// month give last month's start; in January this lands in December of the previous year.
		DateTime datLastMonth = datMonthStart.AddDays(-1);
		DateTime datLastMonthStart = Convert.ToDateTime(datLastMonth.ToString("yyyy/MM") + "/01");
		StringBuilder sb = new StringBuilder();
		// Each option value is "start,end", both as yyyy/MM/dd. For a Wednesday (intDay 3), the
		// Sun-start week begins today minus 3 and the Mon-start week today minus 2.
		sb.AppendLine("<option value='" + date1 + "," + date2 + "'>Last 7 days</option>");
		sb.AppendLine("<option value='" + datNow.AddDays(-intDay).ToString("yyyy/MM/dd") + "," + date2 + "'>This week(Sun - Today)</option>");
		// On a Sunday, 1 - intDay is +1, which is tomorrow, so the Monday-start option is left
		// out.
		if (intDay != 0)
			sb.AppendLine("<option value='" + datNow.AddDays(1 - intDay).ToString("yyyy/MM/dd") + "," + date2 + "'>This week(Mon - Today)</option>");
		// For a Wednesday: Sunday at today minus 10 through Saturday at today minus 4.
		sb.AppendLine("<option value='" + datNow.AddDays(-7 - intDay).ToString("yyyy/MM/dd") + ","
			+ datNow.AddDays(-1 - intDay).ToString("yyyy/MM/dd") + "'>Last week(Sun - Sat)</option>");
		// For a Wednesday: Monday at today minus 9 through Sunday at today minus 3.
		sb.AppendLine("<option value='" + datNow.AddDays(-6 - intDay).ToString("yyyy/MM/dd") + ","
			+ datNow.AddDays(-intDay).ToString("yyyy/MM/dd") + "'>Last week(Mon - Sun)</option>");
		// For a Wednesday: Monday at today minus 9 through Friday at today minus 5.
		sb.AppendLine("<option value='" + datNow.AddDays(-6 - intDay).ToString("yyyy/MM/dd") + ","
			+ datNow.AddDays(-2 - intDay).ToString("yyyy/MM/dd") + "'>Last business week(Mon - Fri)</option>");
		sb.AppendLine("<option value='" + datNow.AddDays(-13).ToString("yyyy/MM/dd") + "," + date2 + "'>Last 14 days</option>");
		sb.AppendLine("<option value='" + datMonthStart.ToString("yyyy/MM/dd") + "," + date2 + "'>This month</option>");
		sb.AppendLine("<option value='" + datNow.AddDays(-29).ToString("yyyy/MM/dd") + "," + date2 + "'>Last 30 days</option>");
		// datMonthStart.AddDays(-1) is the same day as datLastMonth, the last day of the previous
		// month.
		sb.AppendLine("<option value='" + datLastMonthStart.ToString("yyyy/MM/dd") + "," + datMonthStart.AddDays(-1).ToString("yyyy/MM/dd") + "'>Last month</option>");
		range = sb.ToString();
	}

	/// <summary>
	/// The mapping matches DayOfWeek's own numeric values; the default branch is reached only for a
	/// value outside the enum and returns 0.
	/// </summary>
	private int DayInWeek(DayOfWeek dow)
	{
		int intDay = 0;

		switch (dow)
		{
			case DayOfWeek.Sunday:
				intDay = 0;
				break;
			case DayOfWeek.Monday:
				intDay = 1;
				break;
			case DayOfWeek.Tuesday:
				intDay = 2;
				break;
			case DayOfWeek.Wednesday:
				intDay = 3;
				break;
			case DayOfWeek.Thursday:
				intDay = 4;
				break;
			case DayOfWeek.Friday:
				intDay = 5;
				break;
			case DayOfWeek.Saturday:
				intDay = 6;
				break;
			default:
				break;
		}
		return intDay;

	}

#region Controls
	protected System.Web.Profile.DefaultProfile Profile
	{
		get
		{
			return (System.Web.Profile.DefaultProfile)Context.Profile;
		}
	}
	protected global_asax ApplicationInstance
	{
		get
		{
			return (global_asax)Context.ApplicationInstance;
		}
	}
	/// <summary>
	/// Static, so the string resource is read once for the type rather than once per instance.
	/// </summary>
	private static bool __initialized;
	[System.Diagnostics.DebuggerNonUserCode()]
	public dashboard_chart_agent_ascx()
	{
		this.AppRelativeVirtualPath = "~/dashboard/chart_agent.ascx";
		if ((__initialized == false))
		{
			__stringResource = this.ReadStringResource();
			__initialized = true;
		}
	}
	private static object __stringResource;
	[System.Diagnostics.DebuggerNonUserCode()]
	protected override void FrameworkInitialize()
	{
		base.FrameworkInitialize();
		this.SetStringResourcePointer(__stringResource, 0);
		this.__BuildControlTree(this);
	}

	[System.Diagnostics.DebuggerNonUserCode()]
	private void __BuildControlTree(dashboard_chart_agent_ascx __ctrl)
		{
		// Replaces default child rendering with __Render__control1.
		__ctrl.SetRenderMethodDelegate(new RenderMethod(this.__Render__control1));
	}
	/// <summary>
	/// Writes in a fixed order: resource text, the range options, resource text, date1, a literal
	/// that closes one quoted value and opens the next, date2, then the remaining resource text.
	/// </summary>
	private void __Render__control1(HtmlTextWriter __w, Control parameterContainer)
	{
	__PageInspector_BeginRenderTracing(new object[]{__w, @"/dashboard/chart_agent.ascx", 3633, 741, true});
	base.WriteUTF8ResourceString(__w, 389649, 741, true);
	__PageInspector_EndRenderTracing(new object[]{__w});
	__PageInspector_BeginRenderTracing(new object[]{__w, @"/dashboard/chart_agent.ascx", 4374, 11, false});
	__w.Write(range);
	__PageInspector_EndRenderTracing(new object[]{__w});
	__PageInspector_BeginRenderTracing(new object[]{__w, @"/dashboard/chart_agent.ascx", 4385, 654, true});
	base.WriteUTF8ResourceString(__w, 390390, 654, true);
	__PageInspector_EndRenderTracing(new object[]{__w});
	__PageInspector_BeginRenderTracing(new object[]{__w, @"/dashboard/chart_agent.ascx", 5039, 11, false});
	__w.Write(date1);
	__PageInspector_EndRenderTracing(new object[]{__w});
	__PageInspector_BeginRenderTracing(new object[]{__w, @"/dashboard/chart_agent.ascx", 5050, 4, true});
	__w.Write("\", \"");
	__PageInspector_EndRenderTracing(new object[]{__w});
	__PageInspector_BeginRenderTracing(new object[]{__w, @"/dashboard/chart_agent.ascx", 5054, 11, false});
	__w.Write(date2);
	__PageInspector_EndRenderTracing(new object[]{__w});
	__PageInspector_BeginRenderTracing(new object[]{__w, @"/dashboard/chart_agent.ascx", 5065, 3358, true});
	base.WriteUTF8ResourceString(__w, 391044, 3358, true);
	__PageInspector_EndRenderTracing(new object[]{__w});
	}
	
    /// <summary>
    /// Looks up the Page Inspector trace helper by name without throwing; if the type cannot be
    /// loaded it returns null, and the Begin/End tracing calls then do nothing.
    /// </summary>
    private static System.Reflection.MethodInfo __PageInspector_LoadHelper(string helperName) {
        var type = Type.GetType("Microsoft.VisualStudio.Web.PageInspector.Runtime.WebForms.TraceHelpers, Microsoft.VisualStudio.Web.PageInspector.Tracing, Version=15.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", false, false);
        return type != null ? type.GetMethod(helperName) : null;
    }
    
    /// <summary>
    /// Resolved once, when the type is initialized.
    /// </summary>
    private static System.Reflection.MethodInfo __PageInspector_BeginRenderTracingMethod = __PageInspector_LoadHelper("BeginRenderTracing");
    
    private void __PageInspector_BeginRenderTracing(object[] parameters) {
        if (__PageInspector_BeginRenderTracingMethod != null) {
            __PageInspector_BeginRenderTracingMethod.Invoke(null, parameters);
        }
    }
    
    private static System.Reflection.MethodInfo __PageInspector_EndRenderTracingMethod = __PageInspector_LoadHelper("EndRenderTracing");
    
    private void __PageInspector_EndRenderTracing(object[] parameters) {
        if (__PageInspector_EndRenderTracingMethod != null) {
            __PageInspector_EndRenderTracingMethod.Invoke(null, parameters);
        }
    }
#endregion
}
}
