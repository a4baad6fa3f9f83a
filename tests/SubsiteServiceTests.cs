// Tests of the dashboard's data service (SydeLioSubsite.SubsiteService) against the SQL Server stand-in.
using System;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using SydeLioSubsite;
using Xunit;

/// <summary>
/// Run gives each test a fresh database and AppDomain, so the one server process of the class
/// fixture ends up holding many databases.
/// </summary>
public class SubsiteServiceTests : IClassFixture<SqlServerProcess>
{
    readonly SqlServerProcess _server;
    public SubsiteServiceTests(SqlServerProcess server) { _server = server; }

    /// <summary>
    /// Runs test in an AppDomain whose appSettings ConnectionString names a new database with the
    /// installer's schema: on Mono, ConfigurationManager.AppSettings is read-only and read once per AppDomain.
    /// </summary>
    void Run(Action test)
    {
        // The GUID in the database name gives every Run a new, empty database.
        string connectionString = _server.ConnectionString("subsite" + Guid.NewGuid().ToString("N"));
        using (var connection = new SqlConnection(connectionString))
        {
            connection.Open();
            // The install schema script runs as one batch on the new database before the service
            // ever touches it.
            new SqlCommand(File.ReadAllText(Path.Combine(SiteProcess.Root, "schema", "SYDELIO-APP-DB.sql")), connection).ExecuteNonQuery();
        }
        string config = Path.GetTempFileName();
        // A minimal config file whose only appSetting is the connection string for the new
        // database.
        File.WriteAllText(config, "<configuration><appSettings><add key=\"ConnectionString\" value=\"" + connectionString + "\" /></appSettings></configuration>");
        // ApplicationBase is this domain's base directory, so the same assemblies load in the new
        // domain; ConfigurationFile makes that domain read the file written above.
        var domain = AppDomain.CreateDomain("subsite", null, new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = config });
        try
        {
            // SetData hands the delegate and the connection string to the new domain, where
            // RunInDomain and Sql read them back with GetData.
            domain.SetData("test", test);
            domain.SetData("connectionString", connectionString);
            // DoCallBack runs the static RunInDomain inside the new domain and returns when it
            // finishes; an exception thrown there comes back out of this call.
            domain.DoCallBack(RunInDomain);
        }
        finally
        {
            // Unloading and deleting happen in finally, so a failing test still leaves no domain
            // or temporary file behind.
            AppDomain.Unload(domain);
            File.Delete(config);
        }
    }

    static void RunInDomain()
    {
        // The plain Exception carries the inner failure's full ToString, so its message and stack
        // survive the return across domains.
        try { ((Action)AppDomain.CurrentDomain.GetData("test"))(); }
        catch (Exception x) { throw new Exception(x.ToString()); } // xunit's exceptions don't cross AppDomains
    }

    /// <summary>Runs SQL with parameters @p0, @p1 ... on the test's database (inside Run).</summary>
    static object Sql(string sql, params object[] values)
    {
        // The connection string comes from the current domain's data, so Sql works only inside
        // Run.
        return ReportsTests.Sql((string)AppDomain.CurrentDomain.GetData("connectionString"), sql, values);
    }

    /// <summary>
    /// Joins an agent's fields with "|", so whole lists of agents compare as lists of strings.
    /// </summary>
    static string Describe(SydeLioAgent a) => $"{a.UserId}|{a.LoginName}|{a.Password}|{a.DisplayName}|{a.IsAdmin}|{a.Email}";

    [Fact]
    public void AgentsAreCreatedUpdatedAndLoadedDeletedOnesIncluded() => Run(() =>
    {
        var service = new SubsiteService();
        var ann = service.CreateAgent("-", "ann", "pw1", "Ann", true, "ann@example.com");
        var bob = service.CreateAgent("-", "bob", "pw2", "Bob", false, "bob@example.com");
        // The final true is checked below through SampleUsers.Disabled, where bob reads back true
        // and ann false.
        var deleted = service.UpdateAgent("-", bob.UserId, "deleted_2_bob", "pw3", "Robert", true, "rob@example.com", true);

        // The listing must include the updated agent, and the ids 1 and 2 are expected in creation
        // order.
        Assert.Equal(new[] { "1|ann|pw1|Ann|True|ann@example.com", "2|deleted_2_bob|pw3|Robert|True|rob@example.com" },
            service.LoadAgents("-").Select(Describe));
        Assert.Equal(new[] { "1|ann|pw1|Ann|True|ann@example.com", "2|deleted_2_bob|pw3|Robert|True|rob@example.com" },
            new[] { ann, deleted }.Select(Describe));
        Assert.Equal(new[] { false, true }, new[] { ann, bob }.Select(a => (bool)Sql("SELECT Disabled FROM SampleUsers WHERE UserId=@p0", a.UserId)));
    });

    [Fact]
    public void DepartmentChangesAndTheirAgentsShowInLoadDepartments() => Run(() =>
    {
        var service = new SubsiteService();
        service.AddDepartment("-", "Sales");
        service.AddDepartment("-", "Support");
        service.AddDepartment("-", "Old");
        // Agent 7 is added to department 1 and removed again, leaving only agent 5 there.
        service.AddDepartmentAgent("-", 1, 7);
        service.AddDepartmentAgent("-", 1, 5);
        service.AddDepartmentAgent("-", 2, 5);
        service.AddDepartmentAgent("-", 3, 5);
        service.RemoveDepartmentAgent("-", 1, 7);
        // RenameDepartment sets Name and UpdateDepartment sets Description, as "Help|Questions"
        // shows; department 1 keeps an empty description.
        service.RenameDepartment("-", 2, "Help");
        service.UpdateDepartment("-", 2, "Questions");
        service.DeleteDepartment("-", 3);

        Assert.Equal(new[] { "1|Sales||5", "2|Help|Questions|5" },
            service.LoadDepartments("-").Select(d => $"{d.DepartmentId}|{d.Name}|{d.Description}|{string.Join(",", d.Agents.Select(a => a.UserId))}"));
        // The join table is checked directly, because LoadDepartments no longer lists department
        // 3.
        Assert.Equal(0, (int)Sql("SELECT COUNT(*) FROM SupportDepartmentAgent WHERE DepartmentId=3"));
    });

    [Fact]
    public void PublicPropertiesAreSetByNameAndLeavePrivateOnes() => Run(() =>
    {
        var service = new SubsiteService();
        // A private row with the same Name as a public one set below must stay untouched.
        Sql("INSERT INTO SupportAgent (UserId, IsPublic, Name, Value) VALUES (1, 0, 'PhotoUrl', 'private')");
        service.SetAgentPublicProperties("-", 1, new[] { "PhotoUrl", "WelcomeMessage" }, new[] { "a.png", "Hi" });
        // Setting PhotoUrl to null keeps the name among agent 1's two properties; its value reads
        // back null or empty.
        service.SetAgentPublicProperties("-", 1, new[] { "PhotoUrl" }, new string[] { null });
        // Agent 2's property must not count among agent 1's.
        service.SetAgentPublicProperties("-", 2, new[] { "WelcomeMessage" }, new[] { "Other" });

        Assert.Equal(2, service.GetAgentPublicProperties("-", 1, out string[] names, out string[] values));
        // The pairs are sorted before comparing, because the method's order is not part of the
        // check.
        Assert.Equal(new[] { "PhotoUrl=", "WelcomeMessage=Hi" }, names.Zip(values, (n, v) => n + "=" + v).OrderBy(s => s));
        Assert.Equal("private", Sql("SELECT Value FROM SupportAgent WHERE UserId=1 AND IsPublic=0"));
    });

    [Fact]
    public void ChartChatsCountsEachDayOfTheRangeBothEndsIncluded() => Run(() =>
    {
        // The times straddle both ends of the range: Apr 30 23:59:59 and May 4 00:00 fall outside,
        // May 1 has two chats, May 2 none and May 3 one.
        foreach (var at in new[] { "2024-04-30 23:59:59", "2024-05-01 00:00:00", "2024-05-01 23:59:59", "2024-05-03 12:00:00", "2024-05-04 00:00:00" })
            Sql("INSERT INTO SupportSession (BeginTime, ActiveTime) VALUES (@p0, @p0)", DateTime.Parse(at));

        // The start is 15:00, yet both May 1 chats count, and all of May 3 is included, so whole
        // days are compared. A day with no chats still appears, with 0.
        Assert.Equal(new[] { "2024/05/01,2", "2024/05/02,0", "2024/05/03,1" },
            new SubsiteService().LoadChartChats(null, new DateTime(2024, 5, 1, 15, 0, 0), new DateTime(2024, 5, 3)));
    });
}
