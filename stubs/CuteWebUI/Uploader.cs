// Stand-in for the CuteWebUI upload control, written for this project: the upload control of the
// send-file dialogs. It renders a file input that posts its server form when a file is chosen; on
// that post it checks each file against ValidateOption, keeps it in the temporary upload folder and
// raises FileUploaded, whose handler moves it away (MoveTo); a file left there is then deleted.
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace CuteWebUI
{
    [ParseChildren(true), PersistChildren(false)]
    public class Uploader : WebControl
    {
        readonly UploaderValidateOption validateOption = new UploaderValidateOption();
        readonly AdvancedOptions options = new AdvancedOptions();
        string error;

        public Uploader() : base(HtmlTextWriterTag.Input)
        {
        }

        /// <summary>Raised on the post, during Load, once for each accepted file.</summary>
        public event UploaderEventHandler FileUploaded;

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public UploaderValidateOption ValidateOption
        {
            get { return validateOption; }
        }

        /// <summary>Caption of the input (its label).</summary>
        public string InsertText { get; set; }

        public void SetAdvancedOption(UploaderAdvancedOption option, string value)
        {
            options.Set(option, value);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            foreach (HttpPostedFile posted in UploadStore.Accepted(UniqueID, ValidateOption, out error))
            {
                string kept = UploadStore.Keep(posted);
                try
                {
                    if (FileUploaded != null)
                        FileUploaded(this, new UploaderEventArgs(posted.FileName, posted.ContentLength, kept));
                }
                finally
                {
                    UploadStore.Remove(kept);
                }
            }
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            UploadStore.MakeFormMultipart(Page);
        }

        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            UploadStore.AddInputAttributes(writer, this, ValidateOption, options.IsOn(UploaderAdvancedOption.MultipleFilesUpload));
            writer.AddAttribute("onchange", "if (this.value && this.form) this.form.submit();");
            base.AddAttributesToRender(writer);
        }

        protected override void Render(HtmlTextWriter writer)
        {
            UploadStore.RenderLabel(writer, ClientID, InsertText);
            base.Render(writer);
            UploadStore.RenderError(writer, error);
        }
    }
}
