// Stand-in for the CuteWebUI upload control, written for this project: what the controls share —
// reading the posted files, keeping them in the temporary upload folder, the advanced options, and
// the pieces of markup around the file input.
using System;
using System.Collections.Generic;
using System.IO;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace CuteWebUI
{
    internal static class UploadStore
    {
        /// <summary>Where received files are kept, each as &lt;GUID&gt;.upload, until moved or deleted.</summary>
        internal static readonly string Folder = Path.Combine(Path.GetTempPath(), "CuteWebUI");

        /// <summary>The files of this request posted under the field name that pass the limits (an input left
        /// empty posts a part without a file name: skipped); error tells why the last refused one was refused.</summary>
        internal static List<HttpPostedFile> Accepted(string field, UploaderValidateOption limits, out string error)
        {
            var found = new List<HttpPostedFile>();
            error = null;
            HttpContext context = HttpContext.Current;
            if (context == null || context.Request.HttpMethod != "POST")
                return found;
            HttpFileCollection files = context.Request.Files;
            for (int i = 0; i < files.Count; i++)
            {
                if (files.GetKey(i) != field || string.IsNullOrEmpty(files[i].FileName))
                    continue;
                string refused = limits.Check(files[i].FileName, files[i].ContentLength);
                if (refused == null)
                    found.Add(files[i]);
                else
                    error = refused;
            }
            return found;
        }

        /// <summary>Saves the posted file in the upload folder under a new GUID name; gives its path.</summary>
        internal static string Keep(HttpPostedFile posted)
        {
            Directory.CreateDirectory(Folder);
            string path = Path.Combine(Folder, Guid.NewGuid().ToString("N") + ".upload");
            posted.SaveAs(path);
            return path;
        }

        internal static void Remove(string path)
        {
            if (File.Exists(path))
                File.Delete(path);
        }

        /// <summary>A page with a file input must post its server form as multipart/form-data, or the file is not sent.</summary>
        internal static void MakeFormMultipart(Page page)
        {
            if (page != null && page.Form != null)
                page.Form.Enctype = "multipart/form-data";
        }

        /// <summary>The attributes of the control's &lt;input type="file"&gt;: posted under the control's UniqueID,
        /// offering only the allowed extensions.</summary>
        internal static void AddInputAttributes(HtmlTextWriter writer, WebControl control, UploaderValidateOption limits, bool multiple)
        {
            if (control.ID == null)
                writer.AddAttribute(HtmlTextWriterAttribute.Id, control.ClientID);
            writer.AddAttribute(HtmlTextWriterAttribute.Type, "file");
            writer.AddAttribute(HtmlTextWriterAttribute.Name, control.UniqueID);
            string accept = limits.Accept();
            if (accept != null)
                writer.AddAttribute("accept", accept);
            if (multiple)
                writer.AddAttribute("multiple", "multiple");
        }

        /// <summary>&lt;label for="id"&gt;text&lt;/label&gt;: the clickable caption of the input.</summary>
        internal static void RenderLabel(HtmlTextWriter writer, string inputId, string text)
        {
            if (string.IsNullOrEmpty(text))
                return;
            writer.AddAttribute(HtmlTextWriterAttribute.For, inputId);
            writer.RenderBeginTag(HtmlTextWriterTag.Label);
            writer.WriteEncodedText(text);
            writer.RenderEndTag();
            writer.Write(" ");
        }

        /// <summary>Why the last posted file was refused, next to the input.</summary>
        internal static void RenderError(HtmlTextWriter writer, string error)
        {
            if (error == null)
                return;
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "uploader-error");
            writer.RenderBeginTag(HtmlTextWriterTag.Span);
            writer.WriteEncodedText(error);
            writer.RenderEndTag();
        }
    }

    /// <summary>The values given to SetAdvancedOption.</summary>
    internal class AdvancedOptions
    {
        readonly Dictionary<UploaderAdvancedOption, string> values = new Dictionary<UploaderAdvancedOption, string>();

        internal void Set(UploaderAdvancedOption option, string value)
        {
            values[option] = value;
        }

        /// <summary>True when the option was set to "True" (any case).</summary>
        internal bool IsOn(UploaderAdvancedOption option)
        {
            string value;
            bool on;
            return values.TryGetValue(option, out value) && bool.TryParse(value, out on) && on;
        }
    }
}
