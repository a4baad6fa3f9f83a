/*
 * Walks the site's folder tree from the root on load, collecting the virtual path of each .aspx,
 * .ashx and .asmx file, then asks BuildManager to compile each one. Paths whose compile throws are
 * counted and kept in errors. The rest add their assembly's full name to a list that skips
 * repeats, so assemcount is the number of distinct assemblies. Render then prints the four
 * counters and the failed paths.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Web;
using System.Web.Compilation;
using System.Reflection;
using System.Web.UI;

public class compileall : System.Web.UI.Page
{
    List<string> paths = new List<string>();
    List<string> errors = new List<string>();

    int totalcount;
    int readycount;
    int errorcount;
    int assemcount;

    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);
        // Compiling many pages can take long, so the request is given 180 seconds before the
        // server stops it.
        Server.ScriptTimeout = 180;
        
        // A null physical path makes FillPaths map the root virtual path itself; the recursive
        // calls pass the directory path they already hold.
        FillPaths("/", null);
        List<string> list = new List<string>();

        totalcount = paths.Count;
        Assembly assem;
        foreach(var item in paths)
        {
            try
            {
                assem = BuildManager.GetCompiledAssembly(item);
            }
            catch
            {
                errorcount++;
                errors.Add(item);
                continue;
            }
            readycount++;
            // Several pages can compile into one assembly, so a name is added once only; three
            // pages sharing one assembly give readycount 3 but assemcount 1.
            if (!list.Contains(assem.FullName))
            {
                list.Add(assem.FullName);
            }
        }
        assemcount = list.Count;
    }

    void FillPaths(string virpath, string phypath)
    {
        if (string.IsNullOrEmpty(phypath))
        {
            phypath = Server.MapPath(virpath);
        }
        foreach (var path in Directory.GetFiles(phypath))
        {
            var ext = Path.GetExtension(path);
            if (!string.IsNullOrEmpty(ext))
            {
                // Lowercasing makes the match ignore case, so Default.ASPX is collected as well.
                ext = ext.ToLower();
                switch (ext)
                {
                    case ".aspx":
                    case ".ashx":
                    case ".asmx":
                        string newvir1 = virpath + Path.GetFileName(path);
                        paths.Add(newvir1);
                        break;
                }
            }
        }
        foreach (var path in Directory.GetDirectories(phypath))
        {
            // The trailing slash keeps child paths well formed: folder admin under / gives
            // /admin/, and its file x.aspx becomes /admin/x.aspx.
            string newvir2 = virpath + Path.GetFileName(path) + "/";
            FillPaths(newvir2, path);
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
        foreach (var error in errors)
        {
            Response.Write("<div>" + error + "</div>");
        }
        writer.Write("\r\n</body>\r\n\r\n<script src=\"chatinline.aspx\"></script>\r\n\r\n</html>\r\n");
    }
}
