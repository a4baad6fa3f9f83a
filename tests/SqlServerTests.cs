// Tests of the stand-in for Microsoft SQL Server (stubs/SqlServer), through System.Data.SqlClient as the project uses it.
using System;
using System.Data.SqlClient;
using Xunit;

/// <summary>
/// Every test opens a database name that no other test uses, so tests sharing the one server
/// process never see each other's tables.
/// </summary>
public class SqlServerTests : IClassFixture<SqlServerProcess>
{
    readonly SqlServerProcess _server;
    public SqlServerTests(SqlServerProcess server) { _server = server; }

    SqlConnection Open(string database)
    {
        var connection = new SqlConnection(_server.ConnectionString(database));
        connection.Open();
        return connection;
    }

    static SqlCommand Command(SqlConnection connection, string sql, params object[] namesAndValues)
    {
        var command = connection.CreateCommand();
        command.CommandText = sql;
        for (int i = 0; i < namesAndValues.Length; i += 2)
            command.Parameters.AddWithValue((string)namesAndValues[i], namesAndValues[i + 1]);
        return command;
    }

    [Fact]
    public void IdentityInsertInTransactionReadsTypedValuesBack()
    {
        // 120 ms is a value that DATETIME can hold exactly, so the read-back can be compared with
        // Equal.
        var at = new DateTime(2024, 5, 6, 7, 8, 9, 120);
        using (var c = Open("typed"))
        {
            Command(c, "CREATE TABLE [Items] ([ItemId] INT IDENTITY(1,1) PRIMARY KEY, [Name] NVARCHAR(50) NOT NULL, [At] DATETIME NOT NULL, [Done] BIT NOT NULL DEFAULT 0)").ExecuteNonQuery();
            using (var tran = c.BeginTransaction())
            {
                // Two statements in one batch. SCOPE_IDENTITY gives the ItemId just inserted as a
                // decimal, which is why 1m is expected.
                var insert = Command(c, "INSERT INTO [Items] ([Name],[At],[Done]) VALUES (@Name,@At,@Done); SELECT SCOPE_IDENTITY()", "@Name", "first", "@At", at, "@Done", true);
                // SqlClient requires the pending transaction on every command of the connection;
                // without this line, ExecuteScalar throws InvalidOperationException.
                insert.Transaction = tran;
                Assert.Equal(1m, insert.ExecuteScalar()); // numeric(38,0), as SQL Server gives it
                tran.Commit();
            }
            // This command runs after Commit and outside the transaction, so it shows that the row
            // was kept.
            using (var r = Command(c, "SELECT * FROM Items WHERE ItemId=@Id", "@Id", 1).ExecuteReader())
            {
                Assert.True(r.Read());
                Assert.Equal(1, (int)r["ItemId"]);
                Assert.Equal("first", (string)r["Name"]);
                Assert.Equal(at, (DateTime)r["At"]);
                Assert.True((bool)r["Done"]);
            }
        }
    }

    [Fact]
    public void DeleteWithoutFromRemovesTheMatchingRows()
    {
        using (var c = Open("delete"))
        {
            // Newlines and a semicolon separate four statements in one batch; the three inserts
            // get NoteIds 1 to 3.
            Command(c, "CREATE TABLE Notes (NoteId INT IDENTITY(1,1) PRIMARY KEY, Body NVARCHAR(MAX))\n" +
                       "INSERT INTO Notes (Body) VALUES ('a')\nINSERT INTO Notes (Body) VALUES ('b'); INSERT INTO Notes (Body) VALUES ('c')").ExecuteNonQuery();
            // DELETE without the FROM keyword, which T-SQL allows. NoteId > 1 removes rows 2 and
            // 3, so 2 rows are affected and 1 is left.
            Assert.Equal(2, Command(c, "DELETE Notes WHERE NoteId>@p0", "@p0", 1).ExecuteNonQuery());
            Assert.Equal(1, (int)Command(c, "SELECT COUNT(*) FROM Notes").ExecuteScalar());
        }
    }

    [Theory]
    [InlineData("SYDELIO")]
    [InlineData("master")]
    public void SpWhoGivesTheCurrentDatabase(string database)
    {
        // sp_who with @@SPID lists just this connection, and its dbname must be the database named
        // when opening.
        using (var c = Open(database))
        using (var r = Command(c, "sp_who @@SPID").ExecuteReader())
        {
            Assert.True(r.Read());
            Assert.Equal(database, Convert.ToString(r["dbname"]));
        }
    }

    [Fact]
    public void FailingStatementRaisesSqlException()
    {
        using (var c = Open("errors"))
        {
            // ExecuteReader itself must throw, before any Read, because the error comes back with
            // the statement's response.
            var e = Assert.Throws<SqlException>(() => Command(c, "SELECT * FROM [NoSuchTable]").ExecuteReader());
            Assert.Contains("NoSuchTable", e.Message);
            Assert.Equal(1, (int)Command(c, "SELECT 1").ExecuteScalar()); // the connection is still usable
        }
    }

    [Fact]
    public void RollbackLeavesNothingBehind()
    {
        using (var c = Open("rollback"))
        {
            using (var tran = c.BeginTransaction())
            {
                // The CREATE TABLE statements run inside the transaction as well, so the rollback
                // must undo schema changes along with the insert.
                var install = Command(c, "CREATE TABLE SupportAgent (UserId INT NOT NULL PRIMARY KEY)\nCREATE TABLE SampleUsers (UserId INT IDENTITY(1,1) PRIMARY KEY, LoginName NVARCHAR(50))\nINSERT INTO SampleUsers (LoginName) VALUES (N'admin')");
                install.Transaction = tran;
                install.ExecuteNonQuery();
                tran.Rollback();
            }
            // The table list must be empty, since no other test uses the database "rollback".
            using (var r = Command(c, "SELECT * FROM [INFORMATION_SCHEMA].[TABLES]").ExecuteReader())
                Assert.False(r.Read());
        }
    }

    [Fact]
    public void ParameterNamesAndTextCompareIgnoreCaseAsInTheInstaller()
    {
        using (var c = Open("install"))
        {
            Command(c, "CREATE TABLE SampleUsers (UserId INT IDENTITY(1,1) PRIMARY KEY, LoginName NVARCHAR(50) NOT NULL, Password NVARCHAR(100), IsAdmin BIT NOT NULL DEFAULT 0)").ExecuteNonQuery();
            var command = Command(c, "INSERT INTO [SampleUsers] ([LoginName],[Password],[IsAdmin]) VALUES (@LoginName,@Password,0)", "@LoginName", "Admin", "@Password", "old");
            command.ExecuteNonQuery();
            // Init.aspx.cs reuses the command: the text says @password, the parameter is @Password; LoginName differs in case.
            command.Parameters["@LoginName"].Value = "ADMIN";
            command.Parameters["@Password"].Value = "new";
            // @password in the text must bind to the parameter @Password, and "ADMIN" must match
            // the row stored as "Admin", so exactly one row is updated.
            command.CommandText = "UPDATE [SampleUsers] SET [Password]=@password,[IsAdmin]=1 WHERE LoginName=@LoginName";
            Assert.Equal(1, command.ExecuteNonQuery());
            // The lookup uses a third casing, and the column is read as "password", relying on the
            // reader's case-insensitive name lookup.
            using (var r = Command(c, "SELECT * FROM SampleUsers WHERE LoginName=@LoginName", "@LoginName", "admin").ExecuteReader())
            {
                Assert.True(r.Read());
                Assert.Equal("new", (string)r["password"]);
                Assert.True((bool)r["IsAdmin"]);
            }
        }
    }
}
