using System.Linq;

namespace SydeLio
{
    /// <summary>A rule of the site (a SupportRule row), such as an IP rule (Category "IPRule").</summary>
    public interface IChatRule
    {
        int RuleId { get; set; }
        string Category { get; set; }
        string Mode { get; set; }
        string Expression { get; set; }
    }

    /// <summary>A SupportRule row; Sort orders the rules (the priority of an IP rule).</summary>
    public class AppRule : IChatRule
    {
        public int RuleId { get; set; }
        public string Category { get; set; }
        public string Mode { get; set; }
        public string Expression { get; set; }
        public int Sort { get; set; }
    }

    /// <summary>The portal's data: its rules.</summary>
    public partial class ChatDataManager
    {
        /// <summary>The rules of a category, by Sort.</summary>
        public IChatRule[] GetRules(string category)
        {
            return SydeLioSubsite.SubsiteService.LoadRules(category).Cast<IChatRule>().ToArray();
        }

        /// <summary>May a visitor from this address chat? The first IP rule (by Sort) whose list holds it decides; none: yes.</summary>
        public bool CheckIP(string ip)
        {
            foreach (IChatRule rule in GetRules("IPRule"))
            {
                if (IPChecker.IsMatch(rule.Expression, ip)) return rule.Mode != "Deny";
            }
            return true;
        }

        public IChatRule CreateRuleInstance()
        {
            return new AppRule();
        }

        public void CreateRule(IChatRule rule)
        {
            AppRule appRule = rule as AppRule;
            SydeLioSubsite.SubsiteService.InsertRule(rule.Category, rule.Mode, rule.Expression, appRule == null ? 0 : appRule.Sort);
        }

        public void DeleteRule(IChatRule rule)
        {
            SydeLioSubsite.SubsiteService.DeleteRule(rule.RuleId);
        }
    }
}
