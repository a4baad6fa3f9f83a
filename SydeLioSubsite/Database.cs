using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;

namespace SydeLioSubsite
{
    /// <summary>
    /// The site's database: appSettings "ConnectionString", read at each call since the installer
    /// writes it while the site runs.
    /// </summary>
    static class Database
    {
        internal static SqlConnection Open()
        {
            SqlConnection connection = new SqlConnection(ConfigurationManager.AppSettings["ConnectionString"]);
            connection.Open();
            return connection;
        }

        /// <summary>A command with the given parameters: name, value, name, value ...; null is sent as NULL.</summary>
        internal static SqlCommand Command(SqlConnection connection, string sql, params object[] namesAndValues)
        {
            SqlCommand command = connection.CreateCommand();
            command.CommandText = sql;
            for (int i = 0; i < namesAndValues.Length; i += 2)
            {
                command.Parameters.AddWithValue((string)namesAndValues[i], namesAndValues[i + 1] ?? DBNull.Value);
            }
            return command;
        }

        internal static void Execute(string sql, params object[] namesAndValues)
        {
            using (SqlConnection connection = Open())
            {
                Command(connection, sql, namesAndValues).ExecuteNonQuery();
            }
        }

        /// <summary>The rows a query gives.</summary>
        internal static DataTable Table(string sql, params object[] namesAndValues)
        {
            DataTable table = new DataTable();
            using (SqlConnection connection = Open())
            using (SqlDataReader reader = Command(connection, sql, namesAndValues).ExecuteReader())
            {
                table.Load(reader);
            }
            return table;
        }
    }
}
