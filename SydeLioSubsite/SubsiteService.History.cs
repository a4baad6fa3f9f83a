using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using SydeLio;

namespace SydeLioSubsite
{
    /// <summary>The chat history: chats found by their filters, deleted with their messages, and a chat's messages.</summary>
    public partial class SubsiteService
    {
        /// <summary>The chats LoadSessionsDt finds (the same filters and page), whole.</summary>
        public SupportSession[] LoadSessions(string authinfo, DateTime start, DateTime end, string agent, string department, string customer, string email,
            string ipAddress, string culture, int pageSize, int pageIndex, ref int totalCount)
        {
            DataTable table = SessionsPage("*", start, end, agent, department, customer, email, ipAddress, culture, pageSize, pageIndex, ref totalCount);
            List<SupportSession> sessions = new List<SupportSession>();
            foreach (DataRow row in table.Rows) sessions.Add(Record<SupportSession>(row));
            return sessions.ToArray();
        }

        /// <summary>Deletes the chats LoadSessions finds (all pages) and their messages.</summary>
        public void DeleteSessions(string authinfo, DateTime start, DateTime end, string agent, string department, string customer, string email,
            string ipAddress, string culture)
        {
            List<object> args = new List<object>();
            string where = SessionsWhere(start, end, agent, department, customer, email, ipAddress, culture, args);
            Database.Execute("DELETE FROM SupportMessage WHERE SessionId IN (SELECT SessionId FROM SupportSession WHERE " + where + ")", args.ToArray());
            Database.Execute("DELETE FROM SupportSession WHERE " + where, args.ToArray());
        }

        /// <summary>A chat's messages, newest first, and the chat itself.</summary>
        public ChatMsgData[] LoadSessionMessages(string authinfo, int sessionId, ref SupportSession session)
        {
            session = SelectSession(sessionId);
            return Messages(Database.Table("SELECT * FROM SupportMessage WHERE SessionId=@SessionId ORDER BY MessageId DESC", "@SessionId", sessionId));
        }

        /// <summary>A chat, or null when there is none with this id.</summary>
        internal SupportSession SelectSession(int sessionId)
        {
            DataTable table = Database.Table("SELECT * FROM SupportSession WHERE SessionId=@SessionId", "@SessionId", sessionId);
            return table.Rows.Count == 0 ? null : Record<SupportSession>(table.Rows[0]);
        }

        /// <summary>The messages of the chats given, in no order; a query for each thousand chats.</summary>
        public ChatMsgData[] LoadSessionMessages2(string authinfo, int[] sessionIds)
        {
            List<ChatMsgData> messages = new List<ChatMsgData>();
            for (int first = 0; first < sessionIds.Length; first += 1000)
            {
                List<string> names = new List<string>();
                List<object> args = new List<object>();
                for (int i = first; i < sessionIds.Length && i < first + 1000; i++)
                {
                    names.Add("@s" + i);
                    args.Add("@s" + i);
                    args.Add(sessionIds[i]);
                }
                messages.AddRange(Messages(Database.Table("SELECT * FROM SupportMessage WHERE SessionId IN (" + string.Join(",", names) + ")", args.ToArray())));
            }
            return messages.ToArray();
        }

        static ChatMsgData[] Messages(DataTable table)
        {
            List<ChatMsgData> messages = new List<ChatMsgData>();
            foreach (DataRow row in table.Rows) messages.Add(Record<ChatMsgData>(row));
            return messages.ToArray();
        }

        /// <summary>A record whose public fields take the row's values of the same names (NULL leaves a field as it is).</summary>
        static T Record<T>(DataRow row) where T : new()
        {
            T record = new T();
            foreach (FieldInfo field in typeof(T).GetFields())
            {
                if (row.Table.Columns.Contains(field.Name) && !row.IsNull(field.Name))
                    field.SetValue(record, Convert.ChangeType(row[field.Name], field.FieldType));
            }
            return record;
        }

        /// <summary>
        /// The chats that began from start (DateTime.MinValue: from the first) to end, newest first, that match the filters given (null or
        /// "" is none): agent ("User:n"), department id, and parts of the customer's name, e-mail, IP
        /// address and culture; the columns given of one page of them (pageIndex from 0); totalCount is
        /// the count of all pages.
        /// </summary>
        static DataTable SessionsPage(string columns, DateTime start, DateTime end, string agent, string department, string customer, string email,
            string ipAddress, string culture, int pageSize, int pageIndex, ref int totalCount)
        {
            List<object> args = new List<object>();
            string where = SessionsWhere(start, end, agent, department, customer, email, ipAddress, culture, args);
            DataTable table = Database.Table("SELECT " + columns + " FROM SupportSession WHERE " + where + " ORDER BY BeginTime DESC", args.ToArray());
            totalCount = table.Rows.Count;
            for (int i = table.Rows.Count - 1; i >= 0; i--)
            {
                if (i < pageIndex * pageSize || i >= (pageIndex + 1) * pageSize) table.Rows.RemoveAt(i);
            }
            return table;
        }

        /// <summary>The condition on SupportSession of SessionsPage's filters; its parameters (name, value ...) are added to args.</summary>
        static string SessionsWhere(DateTime start, DateTime end, string agent, string department, string customer, string email,
            string ipAddress, string culture, List<object> args)
        {
            List<string> wheres = new List<string> { "BeginTime<=@End" };
            args.AddRange(new object[] { "@End", end });
            if (start != DateTime.MinValue)
            {
                wheres.Add("BeginTime>=@Start");
                args.AddRange(new object[] { "@Start", start });
            }
            string[] columns = { "AgentUserId", "DepartmentId", "DisplayName", "Email", "IPAddress", "Culture" };
            string[] values = { agent, department, customer, email, ipAddress, culture };
            for (int i = 0; i < columns.Length; i++)
            {
                if (string.IsNullOrEmpty(values[i])) continue;
                bool exact = i < 2; // agent and department
                wheres.Add(columns[i] + (exact ? "=@" : " LIKE @") + columns[i]);
                args.Add("@" + columns[i]);
                args.Add(exact ? values[i] : "%" + values[i] + "%");
            }
            return string.Join(" AND ", wheres);
        }
    }
}
