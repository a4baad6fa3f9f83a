/*
 * Serves the dashboard's agents, departments, chat charts and customer files, and each call opens
 * and closes its own connection through Database. Agent reads and writes go through QueryAgents,
 * which maps the SelectAgents columns onto SydeLioAgent. CreateAgent and UpdateAgent append that
 * select to their statement, so the same batch returns the written row. Both chart methods count
 * the rows from BeginTimes, which covers whole days. The file methods resolve names with
 * CustomerFile.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Globalization;
using System.IO;
using System.Web;

namespace SydeLioSubsite
{
    /// <summary>
    /// The dashboard's data service: agents, departments, the chats chart and the customer's
    /// customization files. Every method takes the caller's authinfo ("-" or null) first and
    /// ignores it. The database is the one of appSettings "ConnectionString", read at each call
    /// since the installer writes it while the site runs.
    /// </summary>
    public partial class SubsiteService
    {
        /// <summary>
        /// QueryAgents reads each of these columns by name, so a column added here also needs a
        /// line there.
        /// </summary>
        const string SelectAgents = "SELECT UserId, LoginName, NickName, Password, Email, IsAdmin, Disabled FROM SampleUsers";

        /// <summary>Every agent, the deleted ones ("deleted_" login names) included.</summary>
        public SydeLioAgent[] LoadAgents(string authinfo)
        {
            return QueryAgents(SelectAgents + " ORDER BY UserId");
        }

        public SydeLioAgent CreateAgent(string authinfo, string loginName, string password, string displayName, bool isAdmin, string email)
        {
            // SCOPE_IDENTITY in the same batch gives the id this INSERT created, so the select
            // returns the new row. Disabled is not inserted and takes whatever the table gives it.
            // [0] throws if no row comes back.
            return QueryAgents("INSERT INTO SampleUsers (LoginName, NickName, Password, Email, IsAdmin) VALUES (@LoginName, @NickName, @Password, @Email, @IsAdmin); "
                + SelectAgents + " WHERE UserId=SCOPE_IDENTITY()",
                "@LoginName", loginName, "@NickName", displayName, "@Password", password, "@Email", email, "@IsAdmin", isAdmin)[0];
        }

        public SydeLioAgent UpdateAgent(string authinfo, int userId, string loginName, string password, string displayName, bool isAdmin, string email, bool disabled)
        {
            // When no agent has userId, the UPDATE changes nothing, the select returns no rows,
            // and [0] throws IndexOutOfRangeException.
            return QueryAgents("UPDATE SampleUsers SET LoginName=@LoginName, NickName=@NickName, Password=@Password, Email=@Email, IsAdmin=@IsAdmin, Disabled=@Disabled WHERE UserId=@UserId; "
                + SelectAgents + " WHERE UserId=@UserId",
                "@UserId", userId, "@LoginName", loginName, "@NickName", displayName, "@Password", password, "@Email", email, "@IsAdmin", isAdmin, "@Disabled", disabled)[0];
        }

        static SydeLioAgent[] QueryAgents(string sql, params object[] namesAndValues)
        {
            List<SydeLioAgent> agents = new List<SydeLioAgent>();
            using (SqlConnection connection = Database.Open())
            using (SqlDataReader reader = Database.Command(connection, sql, namesAndValues).ExecuteReader())
            {
                while (reader.Read())
                {
                    SydeLioAgent agent = new SydeLioAgent();
                    agent.UserId = (int)reader["UserId"];
                    // LoginName, IsAdmin and Disabled are cast directly and throw on NULL.
                    // NickName, Password and Email become null instead.
                    agent.LoginName = (string)reader["LoginName"];
                    agent.DisplayName = reader["NickName"] as string;
                    agent.Password = reader["Password"] as string;
                    agent.Email = reader["Email"] as string;
                    agent.IsAdmin = (bool)reader["IsAdmin"];
                    agent.Disabled = (bool)reader["Disabled"];
                    agents.Add(agent);
                }
            }
            return agents.ToArray();
        }

        /// <summary>The agent's public properties (SupportAgent rows with IsPublic=1); returns their count.</summary>
        public int GetAgentPublicProperties(string authinfo, int userId, out string[] names, out string[] values)
        {
            // The two lists stay parallel: the value at index i belongs to the name at index i. A
            // NULL Value gives a null entry.
            List<string> nameList = new List<string>();
            List<string> valueList = new List<string>();
            using (SqlConnection connection = Database.Open())
            using (SqlDataReader reader = Database.Command(connection, "SELECT Name, Value FROM SupportAgent WHERE UserId=@UserId AND IsPublic=1", "@UserId", userId).ExecuteReader())
            {
                while (reader.Read())
                {
                    nameList.Add((string)reader["Name"]);
                    valueList.Add(reader["Value"] as string);
                }
            }
            names = nameList.ToArray();
            values = valueList.ToArray();
            return names.Length;
        }

        /// <summary>Sets the named public properties; the agent's other properties stay.</summary>
        public void SetAgentPublicProperties(string authinfo, int userId, string[] names, string[] values)
        {
            using (SqlConnection connection = Database.Open())
            {
                // Runs one batch per name on a shared connection with no transaction, so a failure
                // partway leaves the earlier names written. values must be at least as long as
                // names.
                for (int i = 0; i < names.Length; i++)
                {
                    // The DELETE before the INSERT keeps one public row per name, so setting a
                    // name twice replaces its value instead of adding a second row.
                    Database.Command(connection, "DELETE FROM SupportAgent WHERE UserId=@UserId AND IsPublic=1 AND Name=@Name; "
                        + "INSERT INTO SupportAgent (UserId, IsPublic, Name, Value) VALUES (@UserId, 1, @Name, @Value)",
                        "@UserId", userId, "@Name", names[i], "@Value", values[i]).ExecuteNonQuery();
                }
            }
        }

        public SupportDepartment[] LoadDepartments(string authinfo)
        {
            List<SupportDepartment> departments = new List<SupportDepartment>();
            // Each department id gets its list while departments are read, so the membership pass
            // can only attach agents to departments that exist.
            Dictionary<int, List<SupportDepartmentAgent>> agents = new Dictionary<int, List<SupportDepartmentAgent>>();
            using (SqlConnection connection = Database.Open())
            {
                using (SqlDataReader reader = Database.Command(connection, "SELECT DepartmentId, Name, Description FROM SupportDepartment ORDER BY DepartmentId").ExecuteReader())
                {
                    while (reader.Read())
                    {
                        SupportDepartment department = new SupportDepartment();
                        department.DepartmentId = (int)reader["DepartmentId"];
                        department.Name = (string)reader["Name"];
                        department.Description = reader["Description"] as string;
                        departments.Add(department);
                        agents[department.DepartmentId] = new List<SupportDepartmentAgent>();
                    }
                }
                // The first reader is disposed before this one opens, so both queries can share a
                // connection that allows one open reader.
                using (SqlDataReader reader = Database.Command(connection, "SELECT DepartmentId, UserId FROM SupportDepartmentAgent ORDER BY UserId").ExecuteReader())
                {
                    while (reader.Read())
                    {
                        SupportDepartmentAgent agent = new SupportDepartmentAgent();
                        agent.UserId = (int)reader["UserId"];
                        List<SupportDepartmentAgent> list;
                        // AddDepartmentAgent does not check that the department exists.
                        if (agents.TryGetValue((int)reader["DepartmentId"], out list))
                        {
                            list.Add(agent);
                        }
                    }
                }
            }
            foreach (SupportDepartment department in departments)
            {
                // The indexer cannot miss, because every department in the list got an entry in
                // the dictionary above.
                department.Agents = agents[department.DepartmentId].ToArray();
            }
            return departments.ToArray();
        }

        public void AddDepartment(string authinfo, string name)
        {
            Database.Execute("INSERT INTO SupportDepartment (Name) VALUES (@Name)", "@Name", name);
        }

        public void DeleteDepartment(string authinfo, int id)
        {
            // Membership rows are deleted first in the same batch, so none is left pointing at the
            // removed department.
            Database.Execute("DELETE FROM SupportDepartmentAgent WHERE DepartmentId=@DepartmentId; DELETE FROM SupportDepartment WHERE DepartmentId=@DepartmentId", "@DepartmentId", id);
        }

        public void RenameDepartment(string authinfo, int id, string name)
        {
            Database.Execute("UPDATE SupportDepartment SET Name=@Name WHERE DepartmentId=@DepartmentId", "@DepartmentId", id, "@Name", name);
        }

        public void UpdateDepartment(string authinfo, int id, string description)
        {
            Database.Execute("UPDATE SupportDepartment SET Description=@Description WHERE DepartmentId=@DepartmentId", "@DepartmentId", id, "@Description", description);
        }

        public void AddDepartmentAgent(string authinfo, int depId, int userId)
        {
            Database.Execute("INSERT INTO SupportDepartmentAgent (DepartmentId, UserId) VALUES (@DepartmentId, @UserId)", "@DepartmentId", depId, "@UserId", userId);
        }

        public void RemoveDepartmentAgent(string authinfo, int depId, int userId)
        {
            Database.Execute("DELETE FROM SupportDepartmentAgent WHERE DepartmentId=@DepartmentId AND UserId=@UserId", "@DepartmentId", depId, "@UserId", userId);
        }

        /// <summary>
        /// Chats per day, one "yyyy/MM/dd,count" string for each day from the day of from to the
        /// day of to, both included, counted by SupportSession.BeginTime.
        /// </summary>
        public string[] LoadChartChats(string authinfo, DateTime from, DateTime to)
        {
            // Holds one slot per calendar day, both ends included. Example: from 3 Mar 10:00 to 5
            // Mar 08:00 gives (5−3)+1 = 3 slots. A to one day before from gives zero slots; an
            // earlier to gives a negative size, which throws.
            int[] counts = new int[(to.Date - from.Date).Days + 1];
            foreach (DateTime begin in BeginTimes(from, to))
            {
                // BeginTimes only returns times within [from.Date, to.Date + 1 day), so this day
                // offset always falls inside counts.
                counts[(begin.Date - from.Date).Days]++;
            }
            string[] days = new string[counts.Length];
            for (int i = 0; i < counts.Length; i++)
            {
                // The invariant culture keeps "/" as a literal slash; under the current culture it
                // would become that culture's date separator.
                days[i] = from.Date.AddDays(i).ToString("yyyy/MM/dd", CultureInfo.InvariantCulture) + "," + counts[i];
            }
            return days;
        }

        /// <summary>Chats per hour of a day, one "hour,count" string for each of its 24 hours, by SupportSession.BeginTime.</summary>
        public string[] LoadChartHoursChats(string authinfo, DateTime date)
        {
            int[] counts = new int[24];
            // Passing the same date twice gives the one whole day from its midnight to the next
            // midnight.
            foreach (DateTime begin in BeginTimes(date, date))
            {
                // Hour is 0 to 23, so every begin time has a slot.
                counts[begin.Hour]++;
            }
            string[] hours = new string[24];
            for (int i = 0; i < 24; i++)
            {
                hours[i] = i + "," + counts[i];
            }
            return hours;
        }

        /// <summary>When each chat began (SupportSession.BeginTime), of the chats from the day of from to the day of to, both included.</summary>
        static List<DateTime> BeginTimes(DateTime from, DateTime to)
        {
            // The range is half-open on whole days. Example: to = 5 Mar 15:00 queries BeginTime <
            // 6 Mar 00:00, so all of 5 Mar is included.
            List<DateTime> times = new List<DateTime>();
            using (SqlConnection connection = Database.Open())
            using (SqlDataReader reader = Database.Command(connection, "SELECT BeginTime FROM SupportSession WHERE BeginTime>=@From AND BeginTime<@To",
                "@From", from.Date, "@To", to.Date.AddDays(1)).ExecuteReader())
            {
                while (reader.Read())
                {
                    times.Add((DateTime)reader["BeginTime"]);
                }
            }
            return times;
        }

        public ServerStatus LoadServerStatus(string authinfo)
        {
            // Returns a new ServerStatus with its default values; nothing is read from the server.
            return new ServerStatus();
        }

        /// <summary>No server command is known.</summary>
        public string[] InvokeServerCommand(string authinfo, string command, string[] args)
        {
            throw new NotSupportedException("Unknown server command: " + command);
        }

        /// <summary>The customer's file (snippets.config, cannedmsg.config), or null when there is none.</summary>
        public byte[] LoadFile(string authinfo, string name)
        {
            string path = CustomerFile(name);
            // A missing file gives null, not an exception, so callers can tell "not customized"
            // from an empty file.
            return File.Exists(path) ? File.ReadAllBytes(path) : null;
        }

        /// <summary>Writes the customer's file; null data deletes it.</summary>
        public void SaveFile(string authinfo, string name, byte[] data)
        {
            string path = CustomerFile(name);
            // Null data means delete. A file that is already absent is not an error.
            if (data == null)
            {
                if (File.Exists(path))
                {
                    File.Delete(path);
                }
                return;
            }
            // Creates the customer's folder the first time a file is written to it.
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllBytes(path, data);
        }

        /// <summary>The uploaded customization file from becomes to, replacing it.</summary>
        public void CommitCustomizationFile(string authinfo, string from, string to)
        {
            // Overwrites to first and deletes from afterwards, so a failed copy leaves from in
            // place. A missing from throws FileNotFoundException.
            File.Copy(CustomerFile(from), CustomerFile(to), true);
            File.Delete(CustomerFile(from));
        }

        /// <summary>A file of the customer's folder, ~/Customization/Customer/&lt;CustomerId&gt;/, as ConsoleService reads it.</summary>
        static string CustomerFile(string name)
        {
            // Needs HttpContext.Current, so this works only while a request is being handled. The
            // name is appended to the folder path as given.
            return HttpContext.Current.Server.MapPath("~/Customization/Customer/" + Customer.Instance.CustomerId + "/" + name);
        }
    }
}
