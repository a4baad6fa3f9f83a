/*
 * Checks that the parallel-loading and agent console pages both contain the chat button snippet
 * for customer 1, and that the parallel-loading page shows the signed-in login name in bold.
 */
using Xunit;

/// <summary>The other code pages of the dashboard: parallel loading and the agent console.</summary>
public class DeployPagesTests : IClassFixture<InstalledSite>
{
    readonly InstalledSite _site;
    public DeployPagesTests(InstalledSite site) { _site = site; }

    [Fact]
    public void CodePagesShowTheSitesChatCode()
    {
        var admin = _site.SignIn("admin", "secret");
        string code = EmbedCodeTests.Code(_site, "chatbutton.aspx?hccid=1");
        string parallel = SiteProcess.Text(_site.Get("/dashboard/parallel-loading.ascx", admin));
        Assert.Contains(code, parallel);
        Assert.Contains("<b>admin</b>", parallel);
        Assert.Contains(code, SiteProcess.Text(_site.Get("/dashboard/deployconsole.ascx", admin)));
    }
}
