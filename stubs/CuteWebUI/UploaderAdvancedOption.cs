// Stand-in for the CuteWebUI upload control, written for this project: the option keys the pages
// pass to SetAdvancedOption. MultipleFilesUpload ("True") lets the input take several files; the
// stand-in always uploads with a plain post (MvcUploader with a script request), so the other keys,
// which tune the vendor's Flash, Java and Ajax uploaders and its designer, are kept but change nothing.
namespace CuteWebUI
{
    public enum UploaderAdvancedOption
    {
        AddFlashVars,
        AjaxUpload,
        DesignTimeSupport,
        EnableAjaxUploading,
        MultipleFilesUpload,
        RemoveJavaCustomUITakesFocusAway,
    }
}
