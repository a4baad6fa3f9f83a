/*
 * Checks pages that the started site serves without installation: the deployment marker and the
 * compile-all page, using one SiteProcess shared by the class.
 */
using Xunit;

/// <summary>The site as the start command serves it: pages that need no database.</summary>
public class SiteTests : IClassFixture<SiteProcess>
{
    readonly SiteProcess _site;
    public SiteTests(SiteProcess site) { _site = site; }

    [Fact]
    public void DeploymentCheckAnswersTheMarkerAsPlainText()
    {
        var response = _site.Get("/update/SydeLio-Validate.aspx");
        Assert.StartsWith("text/plain", response.ContentType);
        // Equal rather than Contains: the marker must be the whole body.
        Assert.Equal("SydeLioOnPremiseInstalled", SiteProcess.Text(response));
    }

    [Fact]
    public void CompileAllCompilesTheSiteWithoutErrors()
    {
        string page = SiteProcess.Text(_site.Get("/compileall.aspx"));
        Assert.Contains("Compile Helper", page);
        Assert.Contains("errorcount: 0 ;", page);
    }
}
