using Newtonsoft.Json;

public static class SiteUtil
{
    /// <summary>A string as a JavaScript literal (null as null), to write into page script.</summary>
    public static string ConvertJson(string value)
    {
        return JsonConvert.SerializeObject(value);
    }
}
