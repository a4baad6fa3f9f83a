// Stand-in for the CuteWebUI upload control, written for this project: what Uploader.FileUploaded
// hands the page for each received file.
using System;
using System.IO;

namespace CuteWebUI
{
    public delegate void UploaderEventHandler(object sender, UploaderEventArgs args);

    public class UploaderEventArgs : EventArgs
    {
        readonly string tempPath;

        internal UploaderEventArgs(string fileName, long fileSize, string tempPath)
        {
            FileName = fileName;
            FileSize = fileSize;
            this.tempPath = tempPath;
        }

        /// <summary>The name the browser sent (some browsers send the whole client path).</summary>
        public string FileName { get; }

        /// <summary>Size in bytes.</summary>
        public long FileSize { get; }

        /// <summary>Moves the received file to path (its folder must exist; an existing file there is an error).
        /// A file not moved by the handler is deleted once the event is over.</summary>
        public void MoveTo(string path)
        {
            File.Move(tempPath, path);
        }
    }
}
