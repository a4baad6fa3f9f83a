using System.Collections;
using System.Data;
using System.Linq;
using SydeLio;
using SydeLioSubsite;

public partial class SydeLioSystem
{
    /// <summary>The site's portal.</summary>
    public SydeLioPortal GetOrCreatePortal()
    {
        return (SydeLioPortal)GetCurrentPortal();
    }
}

public partial class SydeLioPortal
{
    /// <summary>How many times visitors' pages loaded the monitor script since the site started.</summary>
    internal int VisitorCounter;

    public void AddVisitorCounter()
    {
        VisitorCounter++;
    }

    /// <summary>Every setting of the site (SupportSetting): name (not case-sensitive, as SQL Server compares), value.</summary>
    public Hashtable LoadProperties()
    {
        Hashtable properties = new Hashtable(System.StringComparer.OrdinalIgnoreCase);
        foreach (DataRow row in Database.Table("SELECT Name, Value FROM SupportSetting").Rows) properties[row["Name"]] = row["Value"] as string;
        return properties;
    }

    /// <summary>The site's texts of a language.</summary>
    public Strings GetStrings(string culture)
    {
        return ChatApi.GetStrings(culture);
    }
}

namespace SydeLio
{
    public partial class ChatDataManager
    {
        /// <summary>The site's departments, each with its agents' chat user ids ("User:n").</summary>
        public SupportDepartment[] GetDepartments()
        {
            return new SubsiteService().LoadDepartments("-").Select(d => new SupportDepartment
            {
                Name = d.Name,
                Agents = d.Agents.Select(a => new SupportDepartment.Agent { UserId = "User:" + a.UserId }).ToArray(),
            }).ToArray();
        }
    }

    /// <summary>A department as the visitor's page lists it.</summary>
    public class SupportDepartment
    {
        public string Name { get; set; }
        public Agent[] Agents { get; set; }

        public class Agent
        {
            public string UserId { get; set; }
        }
    }
}
