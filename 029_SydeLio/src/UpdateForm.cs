/*
 * Fetches a newer build and moves it into place. Load starts a worker thread running Download,
 * which compares the local version list with the one from the update service. Download copies
 * unchanged files from the current directory into a new version folder, downloads the rest, and
 * starts the downloaded executable with -install-move. Whatever happens, the worker signals mre
 * and marshals OnEnd onto the UI thread, which closes the form with OK or Cancel. The static
 * CheckInstallState copies a v<number> folder into the install folder and launches it with
 * -install-clean; a command line ending in -install-clean queues CleanSetupFiles instead.
 */
using System;
using System.IO;
using System.Collections;
using System.Diagnostics;
using System.Drawing;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using System.Drawing.Imaging;

namespace SydeLio {
    public class UpdateForm : System.Windows.Forms.Form {
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Label labelmsg;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// doc1 is the local version list and may be null, in which case every listed file is
        /// downloaded; doc2 is the list fetched from the update service.
        /// </summary>
        private XmlDocument doc1, doc2;
        private Thread t;
        /// <summary>
        /// Written by the worker thread and read by OnEnd after Invoke has moved control to the UI
        /// thread.
        /// </summary>
        private Exception lasterr;

        SydeLio.mainsitesetup.mlcsetupsvc us = AutoUpdateUtility.CreateUpdateService();
        /// <summary>
        /// Set in Download's finally block, so it is signalled on success and on failure alike.
        /// </summary>
        ManualResetEvent mre = new ManualResetEvent(false);

        public UpdateForm() {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            Control.CheckForIllegalCrossThreadCalls = false;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing) {
                if (components != null) {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UpdateForm));
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.button1 = new System.Windows.Forms.Button();
            this.labelmsg = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(12, 35);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(408, 23);
            this.progressBar1.TabIndex = 1;
            // 
            // button1
            // 
            this.button1.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.button1.Location = new System.Drawing.Point(178, 85);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 3;
            this.button1.Text = "Cancel";
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // labelmsg
            // 
            this.labelmsg.Location = new System.Drawing.Point(12, 9);
            this.labelmsg.Name = "labelmsg";
            this.labelmsg.Size = new System.Drawing.Size(392, 23);
            this.labelmsg.TabIndex = 4;
            this.labelmsg.Text = "Progress...";
            this.labelmsg.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // UpdateForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(440, 120);
            this.Controls.Add(this.labelmsg);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.progressBar1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "UpdateForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "SydeLio";
            this.Closed += new System.EventHandler(this.UpdateForm_Closed);
            this.Load += new System.EventHandler(this.UpdateForm_Load);
            this.ResumeLayout(false);

        }
        #endregion

        private void UpdateForm_Load(object sender, EventArgs e) {
            // Download runs off the UI thread; starting it on Load means the window handle already
            // exists when CallOnEnd invokes back.
            t = new Thread(new ThreadStart(Download));
            t.Start();
        }

        void SetPecent(double p, string msg) {
            // Maps a 0–100 percentage onto the bar's range. With the default Minimum 0 and Maximum
            // 100, p = 32.5 gives 32.5, which Convert.ToInt32 rounds to 32. This method is called
            // from the worker thread.
            progressBar1.Value = Convert.ToInt32(progressBar1.Minimum + p * (progressBar1.Maximum - progressBar1.Minimum) / 100.0);
            this.labelmsg.Text = msg;
        }

        void Download() {
            decimal ver;
            string casedir, cabdir, verdir;

            this.SetPecent(1, "Read file versions");
            try {
                this.doc1 = AutoUpdateUtility.LoadVersionXmlDocument();


                //download version.xml
                this.doc2 = new XmlDocument();

                doc2.LoadXml(us.GetVersionXml());
                // The remote list's version attribute names the folder that receives the new
                // files; for example, 2.5 gives v2.5.
                ver = decimal.Parse(doc2.DocumentElement.GetAttribute("version"));


                //Create setup folderLocation
                string csdir;
                casedir = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                casedir = Path.Combine(casedir, "LorriVex");
                if(!Directory.Exists(casedir)) {
                    Directory.CreateDirectory(casedir);
                }
                cabdir = Path.Combine(casedir, "SydeLio");

                if(!Directory.Exists(cabdir)) {
                    Directory.CreateDirectory(cabdir);
                }

                cabdir = Path.Combine(cabdir, "Winforms");

                csdir = Path.Combine(casedir, "SydeLioSetup");

                if(!Directory.Exists(csdir)) {
                    Directory.CreateDirectory(csdir);
                }

                verdir = Path.Combine(csdir, "v" + ver.ToString());
                if(!Directory.Exists(verdir)) {
                    Directory.CreateDirectory(verdir);
                }

                //Get a list the download files
                ArrayList list = new ArrayList();

                this.SetPecent(5, "Check file versions");

                foreach (XmlElement f in doc2.DocumentElement.SelectNodes("files/file")) {
                    string filename = f.GetAttribute("filename");
                    string modify = f.GetAttribute("modify");
                    bool down = true;
                    // CombineInside keeps the target inside the version folder. The file's own
                    // subfolders are created first, so the later write or copy does not fail on a
                    // missing directory.
                    string file = CombineInside(verdir, filename);
                    Directory.CreateDirectory(Path.GetDirectoryName(file));
                    string srcfile = CombineInside(Directory.GetCurrentDirectory(), filename);
                    // A file is reused only when three things hold: a local list exists, the file
                    // exists in the current directory, and the first same-named entry (compared
                    // case-insensitively) has an equal modify value. A name missing from the local
                    // list leaves down true.
                    if(this.doc1 != null && System.IO.File.Exists(srcfile)) {
                        foreach (XmlElement f1 in doc1.DocumentElement.SelectNodes("files/file")) {
                            if(String.Compare(filename, f1.GetAttribute("filename"), true) == 0) {
                                down = modify != f1.GetAttribute("modify");
                                break;
                            }
                        }
                    }
                    if(down) {
                        list.Add(filename);
                    }
                    else {
                        // Copying the unchanged files leaves the version folder holding every
                        // listed file, not only the downloaded ones.
                        File.Copy(srcfile, file, true);
                    }
                }
                //Download files
                int fn = 0;
                foreach (string v in list) {
                    // Downloads fill 10–100 percent of the bar; with four files the steps are 10,
                    // 32.5, 55 and 77.5, each shown before its fetch.
                    this.SetPecent(10 + 90 * fn / (double)(list.Count), "Downloading files:" + v);
                    string file = CombineInside(verdir, v);

                    byte[] buf = us.GetFile(v);
                    using(FileStream fs = new FileStream(file, FileMode.Create, FileAccess.Write, FileShare.ReadWrite)) {
                        fs.Write(buf, 0, buf.Length);
                    }
                    fn++;
                }
                //update version.xml
                doc2.Save(System.IO.Path.Combine(verdir,"version.xml"));
                // The new executable sits in a folder named v plus the version, which is the
                // layout CheckInstallState looks for.
                Process.Start(System.IO.Path.Combine(verdir, "SydeLioWin.exe"), "-install-move");
            }
            catch(Exception err) {
                // The error is kept for OnEnd rather than shown here, so the message box appears
                // on the UI thread.
                this.lasterr = err;

            }
            finally {


                mre.Set();
                CallOnEnd();
            }
        }

        /// <summary>
        /// Resolves both paths and requires a trailing separator on the base, so a base of C:\a\v1
        /// does not accept C:\a\v10\x. A name such as ..\x resolves outside the base and raises
        /// IOException, which Download's catch stores in lasterr.
        /// </summary>
        private static string CombineInside(string basedir, string name) {
            string root = Path.GetFullPath(basedir);
            if(!root.EndsWith(Path.DirectorySeparatorChar.ToString())) {
                root += Path.DirectorySeparatorChar;
            }
            string full = Path.GetFullPath(Path.Combine(root, name));
            if(!full.StartsWith(root, StringComparison.OrdinalIgnoreCase)) {
                throw new IOException("Invalid file name: " + name);
            }
            return full;
        }

        /// <summary>
        /// Returns true only after the running folder has been copied into the install folder and
        /// the installed executable has been started. Every other path, including any exception,
        /// returns false.
        /// </summary>
        public static bool CheckInstallState() {
            // Only a command line ending with -install-clean takes this branch; cleanup runs on a
            // pool thread and the method returns false.
            if(Environment.CommandLine.EndsWith("-install-clean")) {
                System.Threading.ThreadPool.QueueUserWorkItem(new System.Threading.WaitCallback(CleanSetupFiles));

                return false;
            }
            try {

                string srcdir = System.IO.Path.GetDirectoryName(typeof(Program).Assembly.Location);
                string cabdir;
                string casedir;
                string destdir;
                string exedir = System.IO.Path.GetFileName(srcdir);
                decimal ver;

                // The running folder must be v followed by a decimal, such as v2.5; any other
                // name, such as bin, returns false.
                if(!exedir.StartsWith("v") || !decimal.TryParse(exedir.Remove(0, 1), out ver)) {
                    return false;
                }

                casedir = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                casedir = Path.Combine(casedir, "LorriVex");

                if(!Directory.Exists(casedir)) {
                    Directory.CreateDirectory(casedir);
                }

                destdir = Path.Combine(casedir, "SydeLio");

                if(!Directory.Exists(destdir)) {
                    Directory.CreateDirectory(destdir);
                }
                destdir = Path.Combine(destdir, "Winforms");

                cabdir = Path.Combine(casedir, "SydeLioSetup");

                if(!Directory.Exists(cabdir)) {
                    Directory.CreateDirectory(cabdir);
                }
                if(Directory.Exists(destdir)) {
                    string tmpdir = null;
                    // The current install is moved aside into a d<ticks> folder inside the setup
                    // folder. The move is retried up to 100 times, 100 ms apart, while it throws.
                    for(int i = 0; i < 100; i++) {
                        try {
                            tmpdir = Path.Combine(cabdir, "d" + DateTime.Now.Ticks.ToString());
                            Directory.Move(destdir, tmpdir);
                            break;
                        }
                        catch(Exception) {
                            System.Threading.Thread.Sleep(100);
                        }
                    }
                    try {

                        Directory_Copy(srcdir, destdir);
                    }
                    catch(Exception) {
                        // On a failed copy, the partial install is removed and the old folder
                        // moved back, then the exception is rethrown to the outer catch, which
                        // returns false.
                        if(Directory.Exists(destdir)) {
                            Directory.Delete(destdir, true);
                        }
                        Directory.Move(tmpdir, destdir);
                        throw;
                    }
                }
                else {
                    Directory_Copy(srcdir, destdir);
                }
                // The installed copy is started with -install-clean, the argument that makes
                // CheckInstallState queue CleanSetupFiles.
                Process.Start(System.IO.Path.Combine(destdir, "SydeLioWin.exe"), "-install-clean");
                return true;
            }
            catch(Exception) {

            }
            return false;
        }

        /// <summary>
        /// Deletes the whole setup folder, including downloaded version folders and d&lt;ticks&gt;
        /// backups. It tries up to 100 times, 100 ms apart, and gives up silently.
        /// </summary>
        static void CleanSetupFiles(object state) {
            string casedir = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            casedir = Path.Combine(casedir, "LorriVex");
            string cabdir = Path.Combine(casedir, "SydeLioSetup");
            if(!Directory.Exists(cabdir)) {
                return;
            }
            for(int i = 0; i < 100; i++) {
                try {
                    Directory.Delete(cabdir, true);
                }
                catch(Exception) {
                    System.Threading.Thread.Sleep(100);
                    continue;
                }
                break;
            }
        }

        /// <summary>
        /// Copies the tree depth first, subfolders before files, overwriting files already in the
        /// destination.
        /// </summary>
        static void Directory_Copy(string src, string dst) {
            if(!Directory.Exists(dst)) {
                Directory.CreateDirectory(dst);
            }
            foreach (string d in Directory.GetDirectories(src)) {
                Directory_Copy(d, System.IO.Path.Combine(dst, System.IO.Path.GetFileName(d)));
            }
            foreach (string f in Directory.GetFiles(src)) {
                File.Copy(f, System.IO.Path.Combine(dst, System.IO.Path.GetFileName(f)), true);
            }
        }

        private void CallOnEnd() {
            try {
                // Invoke runs OnEnd on the UI thread and waits for it; an exception, such as when
                // the form is already gone, is ignored.
                this.Invoke(new EventHandler(OnEnd));
            }
            catch { }
        }

        void OnEnd(object sender, EventArgs e) {
            // A failure shows the full exception text and ends with Cancel; success ends with OK.
            if(lasterr != null) {
                MessageBox.Show(lasterr.ToString());
                DialogResult = DialogResult.Cancel;
            }
            else {
                DialogResult = DialogResult.OK;

            }
            Close();

        }

        private void button1_Click(object sender, EventArgs e) {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void UpdateForm_Closed(object sender, EventArgs e) {
            try {
                // Stops the worker if the form closes first, as after Cancel; any exception from
                // Abort is ignored.
                t.Abort();
            }
            catch { }
        }
    }
}
