using System.Collections.Generic;
using System.Data;
using SydeLioSubsite;

/// <summary>One text of the site in one language: a SupportLangItem row.</summary>
public partial class ConfigLangItem
{
    public string Culture;
    public string Name;
    public string Value;

    /// <summary>The site's texts of every language.</summary>
    public static List<ConfigLangItem> LoadLangList()
    {
        List<ConfigLangItem> items = new List<ConfigLangItem>();
        foreach (DataRow row in Database.Table("SELECT Culture, Name, Value FROM SupportLangItem ORDER BY Culture, Name").Rows)
        {
            items.Add(new ConfigLangItem { Culture = (string)row["Culture"], Name = (string)row["Name"], Value = row["Value"] as string });
        }
        return items;
    }

    /// <summary>Stores the texts, each in the place of the one of its language and name.</summary>
    public static void SaveLangList(ConfigLangItem[] items)
    {
        foreach (ConfigLangItem item in items)
        {
            Database.Execute("DELETE FROM SupportLangItem WHERE Culture=@Culture AND Name=@Name; INSERT INTO SupportLangItem (Culture, Name, Value) VALUES (@Culture, @Name, @Value)",
                "@Culture", item.Culture, "@Name", item.Name, "@Value", item.Value);
        }
    }
}
