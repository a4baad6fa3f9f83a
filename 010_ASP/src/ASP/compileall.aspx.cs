/*
 * Finds every .aspx, .ashx and .asmx file under the application root, asks ASP.NET's BuildManager
 * to compile each one, and reports the results as an HTML page. OnLoad first calls FillPaths,
 * which walks the directory tree recursively and fills the paths list. It then compiles each path
 * and counts the successes, the failures and the distinct assemblies. Render runs after OnLoad and
 * writes those counters and the failed paths, so it depends on the fields that OnLoad has already
 * set.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Web;
using System.Web.Compilation;
using System.Web.UI;
using System.Reflection;

namespace ASP
{
    public class compileall_aspx : global::System.Web.UI.Page
    {
        /// <summary>
        /// After OnLoad, readycount plus errorcount equals totalcount, because every collected path
        /// is counted exactly once as either a success or a failure.
        /// </summary>
        int totalcount;
        int readycount;
        int errorcount;
        /// <summary>
        /// Holds the number of distinct assembly full names, so it can be lower than readycount
        /// when several paths return the same assembly.
        /// </summary>
        int assemcount;

        List<string> paths = new List<string>();
        List<string> errors = new List<string>();

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Compiling every page in one request can take a long time, so the script timeout is
            // raised to 180 seconds.
            Server.ScriptTimeout = 180;

            // Passing a null physical path makes FillPaths map the root "/" itself.
            FillPaths("/", null);
            List<string> list = new List<string>();
            totalcount = paths.Count;
            foreach (string p in paths)
            {
                Assembly asmb;
                try
                {
                    // Any exception counts as a failure: the path is recorded for Render and the
                    // loop moves on to the next one.
                    asmb = BuildManager.GetCompiledAssembly(p);
                }
                catch
                {
                    errorcount++;
                    errors.Add(p);
                    continue;
                }
                readycount++;
                // Assemblies are de-duplicated by FullName, so two pages that return the same
                // assembly add only one entry.
                if (!list.Contains(asmb.FullName))
                    list.Add(asmb.FullName);
            }
            assemcount = list.Count;
        }
        /// <summary>
        /// The virtual path must end in "/", because file and folder names are appended to it
        /// directly. Each recursive call passes the physical path along, so MapPath runs only at
        /// the root.
        /// </summary>
        void FillPaths(string virpath, string phypath)
        {
            if (string.IsNullOrEmpty(phypath))
                phypath = Server.MapPath(virpath);

            foreach (string f in Directory.GetFiles(phypath))
            {
                string e = Path.GetExtension(f);
                // Files with no extension are skipped, and lower-casing lets ".ASPX" match as
                // well.
                if (!string.IsNullOrEmpty(e))
                {
                    e = e.ToLower();
                    switch (e)
                    {
                        case ".aspx":
                        case ".ashx":
                        case ".asmx":
                            {
                                // For example, virpath "/admin/" and file "x.aspx" give
                                // "/admin/x.aspx".
                                string x = virpath + Path.GetFileName(f);
                                paths.Add(x);
                                break;
                            }
                        default:
                            break;
                    }
                }
            }
            foreach (string f in Directory.GetDirectories(phypath))
            {
                // A subfolder named "reports" under "/" becomes "/reports/".
                string virpath2 = virpath + Path.GetFileName(f) + "/";
                FillPaths(virpath2, f);
            }
        }

        protected override void Render(HtmlTextWriter writer)
        {
            writer.Write("\r\n\r\n<!DOCTYPE html PUBLIC \"-//W3C//DTD XHTML 1.0 Transitional//EN\" \"http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd\">\r\n\r\n");
            writer.Write("\r\n\r\n<html xmlns=\"http://www.w3.org/1999/xhtml\">\r\n<head>\r\n\t<title>Compile Helper</title>\r\n</head>\r\n<body>\r\n\t<h1>Compile Helper</h1>\r\n\t<div>\r\n\t\ttotalcount: ");
            writer.Write(totalcount);
            writer.Write(" ;\r\nreadycount: ");
            writer.Write(readycount);
            writer.Write(" ;\r\nerrorcount: ");
            writer.Write(errorcount);
            writer.Write(" ;\r\nassemcount: ");
            writer.Write(assemcount);
            writer.Write(" ;\r\n\t</div>\r\n\t");
            // Each path that failed to compile is listed in its own div.
            foreach (string p in errors)
            {
                Response.Write("<div>" + p + "</div>");
            }
            writer.Write("\r\n</body>\r\n\r\n<script src=\"chatinline.aspx\"></script>\r\n\r\n</html>\r\n");
        }
    }
}
