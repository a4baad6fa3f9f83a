namespace SydeLio.Mainsite {
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9032.0")]
    public delegate void LoadSettingsCompletedEventHandler(object sender, LoadSettingsCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9032.0")]
    public delegate void LoadXmlFileCompletedEventHandler(object sender, LoadXmlFileCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9032.0")]
    public delegate void SaveXmlFileCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9032.0")]
    public delegate void GetCustomerSubsiteCompletedEventHandler(object sender, GetCustomerSubsiteCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9032.0")]
    public delegate void GetCustomerHCCIDCompletedEventHandler(object sender, GetCustomerHCCIDCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9032.0")]
    public delegate void LoadLicenseCompletedEventHandler(object sender, LoadLicenseCompletedEventArgs e);
}
