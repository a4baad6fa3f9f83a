// Stand-in for the CuteWebUI upload control, written for this project: the image upload control of
// the dashboard. It renders a file input (hidden when InsertButtonID names a page element, which then
// opens the file picker); the page's script posts the form with a SydeLioAjax call, and File gives the
// file posted under the control's name, checked against ValidateOption and kept in the temporary
// upload folder. A kept file not deleted by the page is deleted when the request ends.
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace CuteWebUI
{
    [ParseChildren(true), PersistChildren(false)]
    public class UploadPersistedFile : WebControl
    {
        readonly UploaderValidateOption validateOption = new UploaderValidateOption();
        bool received;
        PersistedFile file;
        string error;

        public UploadPersistedFile() : base(HtmlTextWriterTag.Input)
        {
        }

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public UploaderValidateOption ValidateOption
        {
            get { return validateOption; }
        }

        /// <summary>Caption of the input, shown when there is no InsertButtonID.</summary>
        public string InsertText { get; set; }

        /// <summary>Id of the page element that opens the file picker in place of the input.</summary>
        public string InsertButtonID { get; set; }

        public bool MultipleFilesUpload { get; set; }

        /// <summary>The file posted with this request (the first accepted one), or null when none was posted or it broke the limits.</summary>
        public PersistedFile File
        {
            get
            {
                if (!received)
                {
                    received = true;
                    foreach (HttpPostedFile posted in UploadStore.Accepted(UniqueID, ValidateOption, out error))
                    {
                        file = new PersistedFile(UploadStore.Keep(posted));
                        break;
                    }
                }
                return file;
            }
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            UploadStore.MakeFormMultipart(Page);
        }

        protected override void OnUnload(EventArgs e)
        {
            if (file != null)
                file.Delete();
            base.OnUnload(e);
        }

        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            UploadStore.AddInputAttributes(writer, this, ValidateOption, MultipleFilesUpload);
            if (!string.IsNullOrEmpty(InsertButtonID))
                writer.AddStyleAttribute(HtmlTextWriterStyle.Display, "none");
            base.AddAttributesToRender(writer);
        }

        protected override void Render(HtmlTextWriter writer)
        {
            if (string.IsNullOrEmpty(InsertButtonID))
                UploadStore.RenderLabel(writer, ClientID, InsertText);
            base.Render(writer);
            UploadStore.RenderError(writer, error);
            if (string.IsNullOrEmpty(InsertButtonID))
                return;
            // The page's element opens the picker of the hidden input once the document is parsed.
            writer.Write("<script type=\"text/javascript\">(function () { function wire() { var b = document.getElementById(\""
                + HttpUtility.JavaScriptStringEncode(InsertButtonID) + "\"), f = document.getElementById(\""
                + HttpUtility.JavaScriptStringEncode(ClientID) + "\"); if (b && f) b.addEventListener(\"click\", function () { f.click(); }); }"
                + " if (document.readyState == \"loading\") document.addEventListener(\"DOMContentLoaded\", wire); else wire(); })();</script>");
        }
    }
}
