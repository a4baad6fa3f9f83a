/*
 * Reads and writes the chat tables (chats, messages, missed chats, offline messages, agent
 * properties and visitor data) through Database. Each method opens and closes its own connection.
 * Rows are read back into records with Record, which matches columns to public fields by name.
 */
using System;
using System.Data;
using System.Linq;
using SydeLio;

namespace SydeLioSubsite
{
    /// <summary>What the chat engine keeps: chats and their messages, missed chats, offline messages, visitors' data.</summary>
    public partial class SubsiteService
    {
        /// <summary>
        /// Each name here must be both a SupportSession column and a public field of
        /// SupportSession. InsertSession derives the column list, the parameter names and the
        /// values from this one string.
        /// </summary>
        const string SessionColumns = "CustomerId, AgentUserId, DepartmentId, DisplayName, Email, IPAddress, Culture, Platform, Browser, Question, CustomData, "
            + "ContextData, ProductName, ProductKey, PageTitle, PageUrl, Referrer, OAuthInfo, OAuthKey";

        /// <summary>Stores a chat that begins; its SessionId is set.</summary>
        internal static void InsertSession(SupportSession s)
        {
            using (var connection = Database.Open())
            {
                // Replace plus the leading "@" turns "CustomerId, AgentUserId" into "@CustomerId,
                // @AgentUserId". Split and Trim give the same names again for the field lookup.
                // The INSERT and SCOPE_IDENTITY() run in one batch on one connection, so the id
                // read back is the new row's. Its decimal value is converted to int.
                s.SessionId = Convert.ToInt32(Database.Command(connection,
                    "INSERT INTO SupportSession (" + SessionColumns + ", BeginTime, ActiveTime) VALUES (@"
                    + SessionColumns.Replace(", ", ", @") + ", @BeginTime, @ActiveTime); SELECT SCOPE_IDENTITY()",
                    SessionColumns.Split(',').Select(c => c.Trim()).SelectMany(c => new object[] { "@" + c, typeof(SupportSession).GetField(c).GetValue(s) })
                        .Concat(new object[] { "@BeginTime", s.BeginTime, "@ActiveTime", s.ActiveTime }).ToArray()).ExecuteScalar());
            }
        }

        internal static void EndSession(SupportSession s)
        {
            // Ending a chat writes only its ActiveTime.
            Database.Execute("UPDATE SupportSession SET ActiveTime=@ActiveTime WHERE SessionId=@SessionId", "@ActiveTime", s.ActiveTime, "@SessionId", s.SessionId);
        }

        internal static void SetSessionRating(int sessionId, int rating)
        {
            Database.Execute("UPDATE SupportSession SET AgentRating=@AgentRating WHERE SessionId=@SessionId", "@AgentRating", rating, "@SessionId", sessionId);
        }

        internal static void SetSessionAgent(int sessionId, string agentUserId)
        {
            Database.Execute("UPDATE SupportSession SET AgentUserId=@AgentUserId WHERE SessionId=@SessionId", "@AgentUserId", agentUserId, "@SessionId", sessionId);
        }

        internal static void InsertMessage(SupportSession s, string sender, string text, string html)
        {
            // The message's Time is the chat's current ActiveTime, and the same batch copies that
            // time to the chat. The caller must therefore set s.ActiveTime before this call.
            Database.Execute("INSERT INTO SupportMessage (SessionId, Sender, Text, Html, Time) VALUES (@SessionId, @Sender, @Text, @Html, @Time); "
                + "UPDATE SupportSession SET ActiveTime=@Time WHERE SessionId=@SessionId",
                "@SessionId", s.SessionId, "@Sender", sender, "@Text", text, "@Html", html, "@Time", s.ActiveTime);
        }

        internal static void DeleteSession(int sessionId)
        {
            // The messages are removed first and then the chat, in one batch.
            Database.Execute("DELETE FROM SupportMessage WHERE SessionId=@SessionId; DELETE FROM SupportSession WHERE SessionId=@SessionId", "@SessionId", sessionId);
        }

        /// <summary>A visitor who waited and was not answered.</summary>
        internal static void InsertMissChat(SupportCustomerItem c)
        {
            // The department name maps to the lowest matching DepartmentId, or 0 when none
            // matches. A null department becomes "", and a missing routing agent is stored as "".
            // CustomData goes into the CustomDataDefinition column.
            Database.Execute("INSERT INTO SupportMissChat (BeginTime, DepartmentId, AgentUserId, CustomerId, DisplayName, Email, IPAddress, Culture, Platform, "
                + "Browser, Question, CustomDataDefinition, ProductName, ProductKey, ContextData, PageTitle, PageUrl, Referrer, OAuthInfo) VALUES (@BeginTime, "
                + "COALESCE((SELECT MIN(DepartmentId) FROM SupportDepartment WHERE Name=@Department), 0), @AgentUserId, @CustomerId, @DisplayName, @Email, "
                + "@IPAddress, @Culture, @Platform, @Browser, @Question, @CustomData, @ProductName, @ProductKey, @ContextData, @PageTitle, @PageUrl, @Referrer, @OAuthInfo)",
                "@BeginTime", c.WaitTime, "@Department", c.Department ?? "", "@AgentUserId", c.RoutingAgent == null ? "" : c.RoutingAgent.Identity.UniqueId,
                "@CustomerId", c.UniqueId, "@DisplayName", c.DisplayName ?? "", "@Email", c.Email, "@IPAddress", c.IPAddress, "@Culture", c.Culture,
                "@Platform", c.Platform, "@Browser", c.Browser, "@Question", c.Question, "@CustomData", c.CustomData, "@ProductName", c.ProductName,
                "@ProductKey", c.ProductKey, "@ContextData", c.ContextData, "@PageTitle", c.PageTitle, "@PageUrl", c.Url, "@Referrer", c.Referrer,
                "@OAuthInfo", c.OAuthInfo);
        }

        internal static int CountCustomerSessions(string customerId)
        {
            // COUNT(*) always returns one row, so Rows[0] exists even when the visitor has no
            // chats.
            return Convert.ToInt32(Database.Table("SELECT COUNT(*) FROM SupportSession WHERE CustomerId=@CustomerId", "@CustomerId", customerId).Rows[0][0]);
        }

        /// <summary>A visitor's chats, newest first.</summary>
        internal static SupportSession[] LoadCustomerSessions(string customerId)
        {
            return Database.Table("SELECT * FROM SupportSession WHERE CustomerId=@CustomerId ORDER BY BeginTime DESC", "@CustomerId", customerId)
                .Rows.Cast<DataRow>().Select(Record<SupportSession>).ToArray();
        }

        /// <summary>The offline messages, newest first (or the one with this id).</summary>
        internal static DataTable LoadFeedbacks(int? feedbackId)
        {
            // A null id makes the first condition true for every row, so all messages come back.
            // An id such as 7 gives only feedback 7.
            return Database.Table("SELECT * FROM SupportFeedback WHERE @FeedbackId IS NULL OR FeedbackId=@FeedbackId ORDER BY FbTime DESC", "@FeedbackId", feedbackId);
        }

        internal static void SetFeedbackComment(int feedbackId, string comment, string by)
        {
            Database.Execute("UPDATE SupportFeedback SET Comment=@Comment, CommentBy=@CommentBy WHERE FeedbackId=@FeedbackId",
                "@Comment", comment, "@CommentBy", by, "@FeedbackId", feedbackId);
        }

        internal static void DeleteFeedback(int feedbackId)
        {
            Database.Execute("DELETE FROM SupportFeedback WHERE FeedbackId=@FeedbackId", "@FeedbackId", feedbackId);
        }

        /// <summary>An agent's properties: IsPublic, Name, Value.</summary>
        internal static DataTable LoadAgentProperties(int userId)
        {
            return Database.Table("SELECT IsPublic, Name, Value FROM SupportAgent WHERE UserId=@UserId", "@UserId", userId);
        }

        /// <summary>Sets (null: removes) an agent's public or private property.</summary>
        internal static void SaveAgentProperty(int userId, bool isPublic, string name, string value)
        {
            // The delete and insert leave at most one row per user, visibility and name. When
            // value is null, the insert's WHERE filters out every row, so only the delete takes
            // effect.
            Database.Execute("DELETE FROM SupportAgent WHERE UserId=@UserId AND IsPublic=@IsPublic AND Name=@Name; "
                + "INSERT INTO SupportAgent (UserId, IsPublic, Name, Value) SELECT @UserId, @IsPublic, @Name, @Value WHERE @Value IS NOT NULL",
                "@UserId", userId, "@IsPublic", isPublic, "@Name", name, "@Value", value);
        }

        /// <summary>A visitor's notes (the XML of a DataSet with a Note table), or an empty one.</summary>
        internal static string LoadCustomerData(string customerId)
        {
            DataTable table = Database.Table("SELECT CustomerData FROM SupportCustomer WHERE CustomerId=@CustomerId", "@CustomerId", customerId);
            // Both a missing visitor row and a NULL column give the same empty document.
            return table.Rows.Count == 0 ? "<CustomerData />" : table.Rows[0][0] as string ?? "<CustomerData />";
        }
    }
}
