/*
 * Loads one language's texts, sorted by name; the per-culture counterpart of the parameterless
 * LoadLangList.
 */
using System.Data;
using SydeLioSubsite;

public partial class ConfigLangItem
{
    /// <summary>The site's texts of one language.</summary>
    public static System.Collections.Generic.List<ConfigLangItem> LoadLangList(string culture)
    {
        var items = new System.Collections.Generic.List<ConfigLangItem>();
        // An unknown culture matches no rows and gives an empty list; a NULL Value reads as null.
        foreach (DataRow row in Database.Table("SELECT Culture, Name, Value FROM SupportLangItem WHERE Culture=@Culture ORDER BY Name", "@Culture", culture).Rows)
            items.Add(new ConfigLangItem { Culture = (string)row["Culture"], Name = (string)row["Name"], Value = row["Value"] as string });
        return items;
    }
}
