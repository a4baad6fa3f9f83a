using System.Web;

/// <summary>The request's address, as the visitor's pages pass it on.</summary>
public static class ShareUtility
{
    /// <summary>The full address of the request.</summary>
    public static string GetUrlString(HttpRequest request)
    {
        return request.Url.AbsoluteUri;
    }

    /// <summary>The address of the request.</summary>
    public static System.Uri GetUrl(HttpRequest request)
    {
        return request.Url;
    }

    /// <summary>The request's query with its "?", or "" when it has none.</summary>
    public static string GetUrlQuery(HttpRequest request)
    {
        return request.Url.Query;
    }
}
