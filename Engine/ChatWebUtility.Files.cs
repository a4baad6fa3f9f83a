using System.Web;

namespace SydeLio
{
    /// <summary>What the send-file pages read: the limits of a sent file, its size as text, where it is kept.</summary>
    public static partial class ChatWebUtility
    {
        /// <summary>The largest file a chat takes, in bytes: appSettings SupportSendFileSize, else 20 MB.</summary>
        public static long SupportSendFileSize
        {
            get
            {
                long size;
                return long.TryParse(GetConfig("SupportSendFileSize"), out size) ? size : 20971520;
            }
        }

        /// <summary>The extensions a chat takes (comma-separated): appSettings SupportSendFileType, else common documents, images and archives.</summary>
        public static string SupportSendFileType
        {
            get { return GetConfig("SupportSendFileType") ?? "txt,pdf,doc,docx,xls,xlsx,ppt,pptx,rtf,csv,jpg,jpeg,gif,png,bmp,zip,rar,7z"; }
        }

        /// <summary>A size for people: 512 bytes, 20 KB, 1.5 MB.</summary>
        public static string FormatSize(long size)
        {
            if (size < 1024) return size + " bytes";
            if (size < 1048576) return (size / 1024) + " KB";
            return (size / 1048576.0).ToString("0.#", System.Globalization.CultureInfo.InvariantCulture) + " MB";
        }

        /// <summary>Where the site keeps a file of this virtual path: the path itself, under the site.</summary>
        public static string ProcessWebPath(HttpContext context, string basePath, string path)
        {
            return path;
        }

        /// <summary>The sign-in page.</summary>
        public const string LoginUrl = "~/Login.aspx";

        /// <summary>A site path ("~/...") as an absolute URL path.</summary>
        public static string ResolveResource(HttpContext context, string path)
        {
            return VirtualPathUtility.ToAbsolute(path, context.Request.ApplicationPath);
        }
    }
}
