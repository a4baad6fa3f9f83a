/*
 * Stores IP access rules as SupportRule rows of Category IPRule and reads them back in priority
 * order. The public methods go through the static helpers LoadRules, InsertRule and DeleteRule,
 * which take the category as an argument. UpdateIPRule writes its own statement, limited to the
 * IPRule category.
 */
using System.Collections.Generic;
using System.Data;
using SydeLio;

namespace SydeLioSubsite
{
    /// <summary>The IP access rules: SupportRule rows of Category "IPRule", by Sort (priority).</summary>
    public partial class SubsiteService
    {
        const string IPRule = "IPRule";

        public object GetIPRules(string authinfo)
        {
            return LoadRules(IPRule);
        }

        /// <summary>
        /// Scans the loaded rules one by one and returns null when no IPRule row has this id.
        /// </summary>
        public AppRule GetIPRule(string authinfo, int ruleId)
        {
            foreach (AppRule rule in LoadRules(IPRule))
                if (rule.RuleId == ruleId) return rule;
            return null;
        }

        public void AddIPRule(string authinfo, string expression, int sort, string mode)
        {
            // InsertRule takes mode before expression, which is the reverse of this method's
            // parameter order.
            InsertRule(IPRule, mode, expression, sort);
        }

        public void UpdateIPRule(string authinfo, AppRule rule)
        {
            // The Category condition leaves a row of another category untouched even if its RuleId
            // matches. An id with no row updates nothing and raises no error.
            Database.Execute("UPDATE SupportRule SET Mode=@Mode, Expression=@Expression, Sort=@Sort WHERE RuleId=@RuleId AND Category=@Category",
                "@Mode", rule.Mode, "@Expression", rule.Expression, "@Sort", rule.Sort, "@RuleId", rule.RuleId, "@Category", IPRule);
        }

        public void RemoveIPRule(string authinfo, int ruleId)
        {
            // Matches on RuleId alone, so the row is deleted whatever its Category.
            DeleteRule(ruleId);
        }

        internal static AppRule[] LoadRules(string category)
        {
            List<AppRule> rules = new List<AppRule>();
            // Rows with equal Sort are ordered by RuleId, so rules of the same priority always
            // come back in the same order.
            foreach (DataRow row in Database.Table("SELECT RuleId, Category, Mode, Expression, Sort FROM SupportRule WHERE Category=@Category ORDER BY Sort, RuleId",
                "@Category", category).Rows)
            {
                // Mode and Expression use "as", so a NULL column becomes null. RuleId, Category
                // and Sort are cast directly and throw on NULL.
                rules.Add(new AppRule
                {
                    RuleId = (int)row["RuleId"],
                    Category = (string)row["Category"],
                    Mode = row["Mode"] as string,
                    Expression = row["Expression"] as string,
                    Sort = (int)row["Sort"],
                });
            }
            return rules.ToArray();
        }

        internal static void InsertRule(string category, string mode, string expression, int sort)
        {
            Database.Execute("INSERT INTO SupportRule (Category, Mode, Expression, Sort) VALUES (@Category, @Mode, @Expression, @Sort)",
                "@Category", category, "@Mode", mode, "@Expression", expression, "@Sort", sort);
        }

        internal static void DeleteRule(int ruleId)
        {
            Database.Execute("DELETE FROM SupportRule WHERE RuleId=@RuleId", "@RuleId", ruleId);
        }
    }
}
