// Stand-in for the CuteWebUI upload control, written for this project: the uploader that a page
// method renders as HTML for the chat window's script to insert. Render gives a file input that,
// when files are chosen, posts them by script (multipart, under the field Name) to UploadUrl —
// there can be no form of its own, as the HTML lands inside the page's form.
using System.IO;
using System.Web;
using System.Web.UI;

namespace CuteWebUI
{
    public class MvcUploader
    {
        readonly HttpContext context;
        readonly AdvancedOptions options = new AdvancedOptions();

        public MvcUploader(HttpContext context)
        {
            this.context = context;
        }

        /// <summary>Field name of the posted files, and id of the input.</summary>
        public string Name { get; set; }

        /// <summary>Where the files are posted; the current request's URL when not set.</summary>
        public string UploadUrl { get; set; }

        public void SetAdvancedOption(UploaderAdvancedOption option, string value)
        {
            options.Set(option, value);
        }

        public string Render()
        {
            string url = string.IsNullOrEmpty(UploadUrl) ? context.Request.RawUrl : UploadUrl;
            var text = new StringWriter();
            using (var writer = new HtmlTextWriter(text))
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Type, "file");
                if (!string.IsNullOrEmpty(Name))
                {
                    writer.AddAttribute(HtmlTextWriterAttribute.Id, Name);
                    writer.AddAttribute(HtmlTextWriterAttribute.Name, Name);
                }
                if (options.IsOn(UploaderAdvancedOption.MultipleFilesUpload))
                    writer.AddAttribute("multiple", "multiple");
                writer.AddAttribute("onchange",
                    "var data = new FormData(); for (var i = 0; i < this.files.length; i++) data.append(this.name, this.files[i]);"
                    + " var xhr = new XMLHttpRequest(); xhr.open(\"POST\", \"" + HttpUtility.JavaScriptStringEncode(url) + "\", true);"
                    + " xhr.send(data); this.value = \"\";");
                writer.RenderBeginTag(HtmlTextWriterTag.Input);
                writer.RenderEndTag();
            }
            return text.ToString();
        }
    }
}
