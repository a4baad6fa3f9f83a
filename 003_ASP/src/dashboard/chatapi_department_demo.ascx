<%@ Control Language="C#" ClassName="dashboard_chatapi_department_demo_ascx" Inherits="SydeLioController" %>
<script runat="server">
Account acc ;
Customer cust ;
string _urlbase;
public bool IsNetFrameworkSupport ;
public string UrlBase {get {return _urlbase;}}
public string HCCID {get {return cust.CustomerId.ToString();}}

 protected override void OnInit(EventArgs e) {
    base.OnInit(e);
    Title = "Department List Demo";
    acc = SiteUtility.GetCurrentAccount(true);
    cust = acc.Customer;
    
    _urlbase = SiteUtility.MakeUrlBase();
    
    Response.AppendHeader("X-XSS-Protection", "0");
}
public string ClrVersion = "0";
string adminPwd = "admin";
</script>
    <%$ Include:
    dashboard\chatapi_department_demo_code.html
    %>
