/*
 * Serves the setup page, which tests a SQL Server connection string, creates the application
 * tables and an administrator account, and writes the connection string into web.config. The page
 * markup is two fixed strings placed around an empty server form. Its embedded script calls
 * TestConnStr and InitConfig by name through the Ajax helper registered in OnInit. Both server
 * methods refuse to work once the ConnectionString app setting is present, and GET requests are
 * then redirected to stop.aspx. InitConfig runs CheckConnStr before touching the database, makes
 * all table and user changes in one transaction, and writes web.config only after that transaction
 * commits.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Configuration;
using System.IO;
using System.Data.SqlClient;
using System.Xml;
using SydeLio;

namespace ASP
{
    public class install_init_aspx : System.Web.UI.Page
    {
        protected HtmlForm Form1;

        /// <summary>
        /// Ends with an open body tag so the form added next is the first element in the body.
        /// </summary>
        private const string HeadHtml = @"
<!DOCTYPE html>
<html>
<head>
    <meta charset=""utf-8"" />
    <meta http-equiv=""Content-Type"" content=""text/html; charset=utf-8"" />
    <meta name=""viewport"" content=""width=device-width, initial-scale=1"" />
    <title>SydeLio Enterprise</title>
    <link rel=""stylesheet"" href=""/assets/plugins/bootstrap/css/bootstrap.min.css"" />
    <link rel=""stylesheet"" href=""/jscss/jumbotron-narrow.css"" />
</head>
<body>
    ";

        /// <summary>
        /// The script reads inputs through their element ids, so renaming an id in this markup
        /// means changing the script as well. DoInstall stops if the two password boxes differ, and
        /// it disables the Install button while the call runs. It re-enables the button on any
        /// reply other than OK, and moves to done.aspx half a second after OK. Any non-OK reply
        /// from either call also reveals the hidden error block.
        /// </summary>
        private const string BodyHtml = @"
    <div class=""container"">
        <div class=""header clearfix"">
            <nav>
                <ul class=""nav nav-pills pull-right"">
                    <li role=""presentation"" class=""active""><a href=""#"">Home</a></li>
                    <li role=""presentation""><a href=""/mlclinkdemo.aspx"">Examples</a></li>
                    <li role=""presentation""><a href=""/dashboard"">Dashboard</a></li>
                    <li role=""presentation""><a href=""http://vendor.example/pricing.aspx"" target=""_blank"">Pricing</a></li>
                </ul>
            </nav>
            <h3 class=""text-muted"">SydeLio Enterprise</h3>
        </div>
        <div class=""jumbotron"">
            <h2>Installation</h2>
            <p></p>
            <div class=""text-left"">
                <div class=""form-group"">
                    <label for=""inp_connstr"">Microsoft SQL Server Connection String:</label>
                    <input id=""inp_connstr"" value=""server=(local);database=SYDELIO;uid=sa;pwd="" class=""form-control"" />
                    <small class=""text-muted"">Note: This setting will be saved to /web.config.</small>
                </div>
                <button onclick=""TestConnStr()"" class=""btn btn-success"" style=""padding: 5px 10px; font-size: 12px;"">Test Connection</button>
                <h3>Administrative Information</h3>
                <div class=""form-horizontal"">
                    <div class=""form-group"">
                        <label for=""inp_username"" class=""col-sm-3 control-label"">Username</label>

                        <div class=""col-sm-9"">
                            <input type=""text"" class=""form-control"" id=""inp_username"" placeholder=""Username"">
                        </div>
                    </div>

                    <div class=""form-group"">
                        <label for=""inp_password"" class=""col-sm-3 control-label"">Password</label>

                        <div class=""col-sm-9"">
                            <input type=""password"" class=""form-control"" id=""inp_password"" placeholder=""Password"">
                        </div>
                    </div>

                    <div class=""form-group"">
                        <label for=""inp_password2"" class=""col-sm-3 control-label"">Confirm Password</label>

                        <div class=""col-sm-9"">
                            <input type=""password"" class=""form-control"" id=""inp_password2"" placeholder=""Confirm Password"">
                        </div>
                    </div>
                </div>
            </div>
            <button id=""btnsubmit"" class=""btn btn-lg btn-primary"" onclick=""DoInstall();return false;"">Install</button>
        </div>
        <div class=""row marketing"" id=""errordiv"" style=""display: none"">
            <h2>Error Reference</h2>
            <p></p>
            <h4>You can't install SydeLio into the master database.</h4>
            <ul>
                <li>Connection string is correct. However you can't install SydeLio into the master database. You have to create another database to use.</li>
                <li>Please make sure that database name in the connection string have the same name as the database to which it connects.</li>
            </ul> <h4>Installation has been disabled for security reason because ConnectionString is already configured.</h4>
            <ul>
                <li>If installation is successfully completed, please try <a href=""/login.aspx"">Login</a>.</li>
                <li>If you want to run the installer again, please modify web.config and remove connectionstring.</li>
            </ul>
        </div>
        <footer class=""footer"">
            <p>
                Need help with the Installation? <a href=""http://vendor.example/submit-a-ticket.aspx"" target=""_blank"" style=""text-decoration: none"">Contact SydeLio Team for Help</a>
            </p>
        </footer>
    </div>
    <!-- /container -->
</body>

<script>
    inp_username.onkeydown = function (e) {
        if (e.keyCode == 13)
            inp_password.focus();
    }
    inp_password.onkeydown = function (e) {
        if (e.keyCode == 13)
            inp_password2.focus();
    }
    inp_password2.onkeydown = function (e) {
        if (e.keyCode == 13)
            DoInstall();
    }

    function TestConnStr() {

        function HanleTestConnStr(call) {
            console.log(call);
            if (call.Error != null) {
                return alert(call.Error);
            }

            if (call.ReturnValue == ""OK"") {
                alert(""ConnectionString Test Succeed!"");
            }
            else {
                alert(call.ReturnValue);
                errordiv.style.display = '';
            }
        }

        SydeLioAjax("""", ""TestConnStr"", HanleTestConnStr, inp_connstr.value);

    }

    function DoInstall() {
        var cs = inp_connstr.value;
        var un = inp_username.value.trim();
        var pw = inp_password.value;
        if (pw != inp_password2.value) {
            alert(""The passwords you typed are not match"");
            return;
        }

        function HanleInitConfig(call) {
            console.log(call);
            if (call.Error != null) {
                return alert(call.Error);
            }

            if (call.ReturnValue == ""OK"") {
                setTimeout(function () {
                    location.href = ""done.aspx"";
                }, 500);
            }
            else {
                alert(""Installation failed: "" + call.ReturnValue);
                errordiv.style.display = '';
                btnsubmit.disabled = false;
            }
        }

        SydeLioAjax("""", ""InitConfig"", HanleInitConfig, cs, un, pw);

        btnsubmit.disabled = true;
    }

</script>

</html>
";

        /// <summary>
        /// The controls must be added in this order (head literal, form, body literal) because the
        /// literals hold unbalanced tags that only nest correctly in this sequence.
        /// </summary>
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();

            Controls.Add(new LiteralControl(HeadHtml));

            Form1 = new HtmlForm();
            Form1.ID = "Form1";
            Form1.Attributes["onsubmit"] = "return false";
            Controls.Add(Form1);

            Controls.Add(new LiteralControl(BodyHtml));
        }

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);

            SydeLioAjax.Register(this);

            // Only page views are redirected. Other requests go on, which is why TestConnStr and
            // InitConfig check the setting again themselves.
            if (Request.HttpMethod == "GET")
            {
                //Prevend run install pages after installation
                string connstr = ConfigurationManager.AppSettings["ConnectionString"];
                
                // A non-empty setting marks setup as done, so the visitor is sent to stop.aspx
                // instead of seeing the form.
                if (!string.IsNullOrEmpty(connstr))
                {
                    Response.Redirect("stop.aspx");
                    return;
                }
            }


        }

        /// <summary>
        /// Called by the page's Test Connection button. Returns the text OK on success, and
        /// otherwise a message that the script shows in an alert.
        /// </summary>
        [SydeLioAjaxMethod]
        public string TestConnStr(string connectionstring)
        {
            if (!string.IsNullOrEmpty(ConfigurationManager.AppSettings["ConnectionString"]))
            {
                return "Install pages have been disabled for security reason because ConnectionString is already configured.";
            }

            return CheckConnStr(connectionstring);
        }

        /// <summary>
        /// Returns exactly OK only when the string is non-empty, a connection opens, and the
        /// session's current database is not master. Every other outcome returns a readable message
        /// instead of throwing, and InitConfig relies on this to stop before changing anything.
        /// </summary>
        private string CheckConnStr(string connectionstring)
        {
           

            // Trim replaces the local copy with its trimmed form, so outer spaces never reach
            // SqlConnection. Null or whitespace-only input stops here.
            if (!Trim(ref connectionstring))
            {
                return "Please specify the ConnectionString";
            }


            // The outer catch also covers a malformed connection string, which the SqlConnection
            // constructor rejects with an exception, and any error while querying.
            try
            {
                using (SqlConnection conn = new SqlConnection(connectionstring))
                {
                    try
                    {
                        conn.Open();
                    }
                    catch (Exception ex)
                    {
                        // Open failures get their own prefix, so an unreachable server or a bad
                        // login can be told apart from a later query error.
                        return "Failed to Connect to Database: " + ex.GetBaseException().Message;
                    }

                    using (SqlCommand cmd = conn.CreateCommand())
                    {
                        // sp_who filtered to the current session id returns one row. Its dbname
                        // column is the database this connection is using: the one named in the
                        // string or, without one, the login's default database.
                        cmd.CommandText = "sp_who @@SPID";
                        using (SqlDataReader dr = cmd.ExecuteReader())
                        {
                            if (dr.Read())
                            {
                                // A string with no database entry, for a login whose default
                                // database is master, ends up here and gets the master message.
                                if (Convert.ToString(dr["dbname"]) == "master")
                                {
                                    return "You can't install SydeLio into the master database. You have to create another database to use.";
                                }
                            }
                        }
                    }
                }




            }
            catch (Exception ex)
            {
                return "Failed: " + ex.GetBaseException().Message;
            }

            return "OK";
        }
        /// <returns>
        /// true if contains data, false if empty
        /// </returns>
        private static bool Trim(ref string str)
        {
            // Trims in place through ref, so the caller keeps the cleaned value. For example, "
            // sa  " becomes "sa" and returns true, "   " becomes empty and returns false, and null
            // stays null and returns false.
            if(str==null)
            {
                return false;
            }

            str=str.Trim();

            if(str.Length==0)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Runs the installation for the Install button and returns OK or a message. SQL, file and
        /// save errors after the input checks come out as exceptions, not as returned messages.
        /// </summary>
        [SydeLioAjaxMethod]
        public string InitConfig(string connectionstring,string adminname,string password)
        {
            if (!Trim(ref connectionstring))
            {
                return "Please specify the ConnectionString";
            }

            // The admin name is trimmed, and that trimmed form is what gets stored. The password
            // is only checked for null or empty, so any spaces in it are kept.
            if (!Trim(ref adminname))
            {
                return "Please specify the Admin Username";
            }

            if (string.IsNullOrEmpty(password))
            {
                return "Please specify the Admin Password"; 
            }

            // Applies the same checks as TestConnStr to the already-trimmed string, including the
            // refusal to use master.
            string testRst = CheckConnStr(connectionstring);

            if (testRst != "OK")
            {
                return testRst;
            }

            string ConnectionString = ConfigurationManager.AppSettings["ConnectionString"];

            // Once a connection string is stored, only a resubmission with the identical string
            // and the stored admin password gets OK. Anything else gets the disabled message, and
            // nothing is changed.
            if (!string.IsNullOrEmpty(ConnectionString))
            {
                // Exact, case-sensitive comparison against the trimmed input, so a string that
                // differs only in spacing or letter case does not match.
                if (ConnectionString == connectionstring)
                {
                    using (SqlConnection conn = new SqlConnection(connectionstring))
                    {
                        conn.Open();
                        using (SqlCommand cmd = conn.CreateCommand())
                        {
                            cmd.CommandText = "SELECT * FROM SampleUsers WHERE LoginName=@LoginName";
                            cmd.Parameters.AddWithValue("@LoginName", adminname);
                            using (SqlDataReader dr = cmd.ExecuteReader())
                            {
                                if (dr.Read() && password == Convert.ToString(dr["password"]))
                                {
                                    return "OK";
                                }
                            }
                        }
                    }
                        

                }


                return "Install pages have been disabled for security reason because ConnectionString is already configured.";
            }

            

            // From here on, all schema and user changes share one transaction. If anything throws
            // before Commit, disposing the transaction rolls them back.
            using (SqlConnection conn = new SqlConnection(connectionstring))
            {
                conn.Open();
                using (SqlTransaction tran = conn.BeginTransaction())
                {
                    using (SqlCommand comnd = conn.CreateCommand())
                    {
                        comnd.Transaction = tran;

                        //Check DB
                        int count = 0;
                        // Counts how many of the seven known table names exist. Names are compared
                        // in upper case, so the casing in the database does not matter.
                        comnd.CommandText = "SELECT * FROM [INFORMATION_SCHEMA].[TABLES]";
                        using (SqlDataReader dr = comnd.ExecuteReader())
                        {
                            while (dr.Read())
                            {
                                string tablename = Convert.ToString(dr["TABLE_NAME"]).ToUpper();
                                switch (tablename)
                                {
                                    case "SUPPORTSESSION":
                                    case "SUPPORTMISSCHAT":
                                    case "SUPPORTMESSAGE":
                                    case "SUPPORTFEEDBACK":
                                    case "SUPPORTDEPARTMENT":
                                    case "SUPPORTCUSTOMER":
                                    case "SUPPORTAGENT":
                                        count++;
                                        break;
                                }
                            }
                        }

                        // The table script runs only when none of the seven tables exists. If any
                        // one is found, for example SUPPORTAGENT alone, the script is skipped.
                        if (count == 0)
                        {
                            //Initial Tables
                            string sql = File.ReadAllText(Server.MapPath("SYDELIO-APP-DB.sql"));

                            // Server.MapPath resolves the file relative to this page's folder. The
                            // whole file is sent as a single batch, so it cannot contain GO
                            // separators.
                            comnd.CommandText = sql;
                            comnd.ExecuteNonQuery();
                        }

                        //Create Admin user
                        int count2 = 0;
                        // Parameters stay attached to this shared command, so the @LoginName added
                        // here is reused by the UPDATE or INSERT below.
                        comnd.CommandText = "SELECT * FROM SampleUsers WHERE LoginName=@LoginName";
                        comnd.Parameters.AddWithValue("@LoginName", adminname);

                        using (SqlDataReader dr = comnd.ExecuteReader())
                        {
                            while (dr.Read())
                            {
                                count2++;
                            }
                        }

                        // An existing login becomes the only admin: every user's IsAdmin is
                        // cleared first, and then this user gets the new password and IsAdmin set
                        // to 1.
                        if (count2 > 0)
                        {
                            //update
                            comnd.CommandText = "UPDATE SampleUsers SET IsAdmin=0";    
                            comnd.ExecuteNonQuery();

                            comnd.CommandText = "UPDATE [SampleUsers] SET [Password]=@password,[IsAdmin]=1 WHERE LoginName=@LoginName";
                            comnd.Parameters.AddWithValue("@Password", password);
                            comnd.ExecuteNonQuery();
                        }
                        else
                        {
                            //insert
                            comnd.CommandText = "INSERT INTO [SampleUsers] ([LoginName],[NickName],[Password],[Email],[IsAdmin]) VALUES (@LoginName,@LoginName,@Password,@Email,1)";
                            comnd.Parameters.AddWithValue("@Password", password);
                            // A new user gets the login name as nickname too, and an email built
                            // from the name and the request host. For example, admin on host
                            // localhost gives admin@localhost.
                            comnd.Parameters.AddWithValue("@Email", adminname+"@"+Context.Request.Url.Host);
                            comnd.ExecuteNonQuery();
                        }

                    }

                    //Commit
                    tran.Commit();
                }
                    
            }


            //Save to web.config
            {
                // web.config is written only after the commit. If saving fails, the tables and
                // admin user stay in the database while the setting stays absent. A later run then
                // skips the table script and updates the existing user.
                string path = Server.MapPath("~/web.config");
                XmlDocument doc = new XmlDocument();
                // Keeps the loader from fetching any external DTD or entity that the file refers
                // to.
                doc.XmlResolver = null;
                doc.Load(path);

                // Looks for appSettings only as a direct child of the root element, and creates it
                // there when absent.
                XmlElement appSettings = (XmlElement)doc.DocumentElement.SelectSingleNode("appSettings");

                if (appSettings == null)
                {
                    appSettings = doc.CreateElement("appSettings");
                    doc.DocumentElement.AppendChild(appSettings);
                }

                // Reuses an existing add element for the key, so repeated runs update its value
                // instead of adding a second entry.
                XmlElement ConnectionStringNode = (XmlElement)appSettings.SelectSingleNode("add[@key='ConnectionString']");

                if (ConnectionStringNode == null)
                {
                    ConnectionStringNode = doc.CreateElement("add");
                    ConnectionStringNode.SetAttribute("key", "ConnectionString");
                    appSettings.AppendChild(ConnectionStringNode);
                }

                ConnectionStringNode.SetAttribute("value", connectionstring);

                try
                {
                    doc.Save(path);
                }
                catch (Exception ex)
                {
                    throw new Exception("Unable to save connection string to /web.config. Please make sure you have set correct write permissions for /web.config: "+ ex.Message);
                }

            }
            
            
            

            // Once the saved setting is read, GET requests to this page go to stop.aspx and
            // Done.aspx renders instead of redirecting.
            return "OK";
        }

    }
}
