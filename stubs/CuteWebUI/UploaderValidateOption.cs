// Stand-in for the CuteWebUI upload control, written for this project: the limits a page puts on
// uploaded files (set in OnInit, or as <ValidateOption MaxSizeKB=".." AllowedFileExtensions=".." />
// inside the control's markup).
using System;
using System.Linq;

namespace CuteWebUI
{
    public class UploaderValidateOption
    {
        /// <summary>Extensions without or with a dot, separated by "," or "|" (e.g. "jpg,gif,png"); empty allows any.</summary>
        public string AllowedFileExtensions { get; set; }

        /// <summary>Largest accepted file in KB (1024 bytes); 0 or less means no limit.</summary>
        public int MaxSizeKB { get; set; }

        internal string[] Extensions()
        {
            return (AllowedFileExtensions ?? "").Split(',', '|')
                .Select(e => e.Trim().Trim('.')).Where(e => e.Length > 0).ToArray();
        }

        /// <summary>Why the file is refused, or null when it passes.</summary>
        internal string Check(string fileName, long size)
        {
            if (MaxSizeKB > 0 && size > MaxSizeKB * 1024L)
                return "The file is larger than " + MaxSizeKB + " KB.";
            string[] allowed = Extensions();
            string ext = ExtensionOf(fileName);
            if (allowed.Length > 0 && !allowed.Any(a => string.Equals(a, ext, StringComparison.OrdinalIgnoreCase)))
                return "Files of type \"" + ext + "\" are not allowed (allowed: " + string.Join(", ", allowed) + ").";
            return null;
        }

        /// <summary>The accept attribute of the file input: ".jpg,.gif,.png", or null for any file.</summary>
        internal string Accept()
        {
            string[] allowed = Extensions();
            return allowed.Length == 0 ? null : string.Join(",", allowed.Select(a => "." + a));
        }

        /// <summary>"photo.JPG" gives "JPG"; a browser may send a whole client path, so both separators end the folder part.</summary>
        static string ExtensionOf(string fileName)
        {
            string name = fileName.Substring(Math.Max(fileName.LastIndexOf('/'), fileName.LastIndexOf('\\')) + 1);
            int dot = name.LastIndexOf('.');
            return dot < 0 ? "" : name.Substring(dot + 1);
        }
    }
}
