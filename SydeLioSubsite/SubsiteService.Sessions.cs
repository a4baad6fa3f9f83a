using System;
using System.Collections.Generic;
using System.Data;

namespace SydeLioSubsite
{
    /// <summary>The stored chats: reports over them, a page of them, a chat's comment, and the SQL the pages send.</summary>
    public partial class SubsiteService
    {
        /// <summary>
        /// Chats per agent from the day of from to the day of to, both included: one "name,count"
        /// string for each agent with a chat then (display name, else login name; the AgentUserId
        /// when no agent has it), by SupportSession.AgentUserId; chats without an agent are left out.
        /// </summary>
        public string[] LoadChartAgentsChats2(string authinfo, DateTime from, DateTime to)
        {
            Dictionary<string, string> names = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (SydeLioAgent agent in LoadAgents(authinfo))
            {
                names["User:" + agent.UserId] = string.IsNullOrEmpty(agent.DisplayName) ? agent.LoginName : agent.DisplayName;
            }
            List<string> chats = new List<string>();
            foreach (DataRow row in CountChats("AgentUserId", from, to))
            {
                string id = row["AgentUserId"] as string;
                if (string.IsNullOrEmpty(id)) continue;
                string name;
                chats.Add((names.TryGetValue(id, out name) ? name : id) + "," + row["Chats"]);
            }
            return chats.ToArray();
        }

        /// <summary>
        /// Rated chats from the day of from to the day of to, both included: "rating,count" for each
        /// rating from 1 to 5, by SupportSession.AgentRating.
        /// </summary>
        public string[] LoadChartRates(string authinfo, DateTime from, DateTime to)
        {
            int[] counts = new int[5];
            foreach (DataRow row in CountChats("AgentRating", from, to))
            {
                int rating = Convert.ToInt32(row["AgentRating"]);
                if (rating >= 1 && rating <= 5) counts[rating - 1] = Convert.ToInt32(row["Chats"]);
            }
            string[] rates = new string[5];
            for (int i = 0; i < 5; i++)
            {
                rates[i] = (i + 1) + "," + counts[i];
            }
            return rates;
        }

        /// <summary>The chats that began from the day of from to the day of to: rows of a column's value and their count, Chats.</summary>
        static DataRowCollection CountChats(string column, DateTime from, DateTime to)
        {
            return Database.Table("SELECT " + column + ", COUNT(*) AS Chats FROM SupportSession WHERE BeginTime>=@From AND BeginTime<@To GROUP BY " + column + " ORDER BY " + column,
                "@From", from.Date, "@To", to.Date.AddDays(1)).Rows;
        }

        /// <summary>
        /// The chats that began from start to end, newest first, that match the filters given (null or
        /// "" is none): agent ("User:n"), department id, and parts of the customer's name, e-mail, IP
        /// address and culture. One page of them (pageIndex from 0) with the columns SessionId,
        /// AgentUserId, DisplayName, ActiveTime, IPAddress, Email, AgentRating and FeedbackMessage (the
        /// chat's comment); totalCount is the count of all pages.
        /// </summary>
        public DataTable LoadSessionsDt(string authinfo, DateTime start, DateTime end, string agent, string department, string customer, string email,
            string ipAddress, string culture, int pageSize, int pageIndex, ref int totalCount)
        {
            return SessionsPage("SessionId, AgentUserId, DisplayName, ActiveTime, IPAddress, Email, AgentRating, Comment AS FeedbackMessage",
                start, end, agent, department, customer, email, ipAddress, culture, pageSize, pageIndex, ref totalCount);
        }

        /// <summary>The comment the visitor left on a chat, or null.</summary>
        public string GetSessionComment(string authinfo, int sessionId)
        {
            DataTable table = Database.Table("SELECT Comment FROM SupportSession WHERE SessionId=@SessionId", "@SessionId", sessionId);
            return table.Rows.Count == 0 ? null : table.Rows[0]["Comment"] as string;
        }

        /// <summary>Runs a page's query, args being its parameters @p0, @p1 ...; gives its rows. The flag's meaning is not known: it is not used.</summary>
        public DataTable ExecuteDataTable(string authinfo, bool flag, string sql, object[] args)
        {
            return Database.Table(sql, Positional(args));
        }

        /// <summary>Runs a page's statement, args being its parameters @p0, @p1 .... The flag's meaning is not known: it is not used.</summary>
        public void ExecuteNonQuery(string authinfo, bool flag, string sql, object[] args)
        {
            Database.Execute(sql, Positional(args));
        }

        static object[] Positional(object[] args)
        {
            object[] namesAndValues = new object[args.Length * 2];
            for (int i = 0; i < args.Length; i++)
            {
                namesAndValues[2 * i] = "@p" + i;
                namesAndValues[2 * i + 1] = args[i];
            }
            return namesAndValues;
        }
    }
}
