using System.Data;
using SydeLioSubsite;

public partial class SydeLioPortal
{
    /// <summary>Every text of every language: columns culture, name, value.</summary>
    public static DataTable GetStringTable()
    {
        return Database.Table("SELECT Culture AS culture, Name AS name, Value AS value FROM SupportLangItem ORDER BY Culture, Name");
    }
}
