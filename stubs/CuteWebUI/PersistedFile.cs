// Stand-in for the CuteWebUI upload control, written for this project: a file received by
// UploadPersistedFile and kept in the temporary upload folder under a GUID name.
using System.IO;

namespace CuteWebUI
{
    public class PersistedFile
    {
        readonly string path;

        internal PersistedFile(string path)
        {
            this.path = path;
        }

        /// <summary>Reads the file; the stream allows the file to be deleted while it is open.</summary>
        public Stream OpenStream()
        {
            return new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read | FileShare.Delete);
        }

        /// <summary>Removes the kept file (nothing happens if it is already gone).</summary>
        public void Delete()
        {
            UploadStore.Remove(path);
        }
    }
}
