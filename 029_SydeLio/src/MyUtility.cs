/*
 * Static helpers for the Windows Forms client: URL and HTML escaping, string shortening, form and
 * tab activation, delayed callbacks, a serial background queue, cached image and thumbnail
 * loading, sound playback through MCI with optional download of configured sounds,
 * JSON-to-table-row formatting and a file download behind a save dialog. Background work goes
 * either through SafeQueueThread, which runs queued callbacks one after another on a thread-pool
 * worker, or directly through ThreadPool. Results that touch controls or play sound are passed to
 * AsyncManager.AddCallback. LoadImage serves LoadImageForMenuItem, and PlaySound chooses between
 * DownloadAndPlay and PlaySoundFile, both of which end in MCI.Play.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using System.Drawing;
using System.Net;
using System.Runtime.InteropServices;
using System.IO;
using System.Security.Cryptography;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace SydeLio
{
	public class MyUtility
	{
		
		[DllImport("user32.dll")]
		private static extern int GetForegroundWindow();


		protected MyUtility() { }

		/// <summary>
		/// Uri.EscapeDataString escapes every reserved character, not only '&amp;'. For example, "a
		/// b&amp;c" becomes "a%20b%26c".
		/// </summary>
		public static string UrlEncode(string str)
		{
			//把& 符号替换为%26
			return Uri.EscapeDataString(str);
		}

		public static string UrlDecode(string str)
		{
			return Uri.UnescapeDataString(str);			
		}

		public static string HtmlEncode(string text)
		{
			return HtmlEncode(text, false);
		}

		/// <summary>An address for a link's href, HTML-encoded: an http or https address, else about:blank.</summary>
		public static string SafeHref(string url)
		{
			Uri uri;
			// Relative addresses and any scheme other than http or https fail this check.
			if (Uri.TryCreate(url, UriKind.Absolute, out uri) && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps))
			{
				return HtmlEncode(url);
			}
			return "about:blank";
		}

		public static string HtmlEncode(string text, bool br)
		{
			if (string.IsNullOrEmpty(text)) { return ""; }
			// '&' is replaced first so that the entities added next are not escaped again. For
			// example, "<" becomes "&lt;", not "&amp;lt;".
			text = text.Replace("&", "&amp;");
			text = text.Replace("<", "&lt;");
			text = text.Replace(">", "&gt;");
			text = text.Replace("\"", "&quot;");
			text = text.Replace("'", "&apos;");

			if (br)
			{
				// Carriage returns are removed before newlines are converted, so "\r\n" produces a
				// single "<br/>".
				text = text.Replace("\r", "");
				text = text.Replace("\n", "<br/>");
			}

			return text;
		}

		/// <summary>
		/// Strings shorter than maxlen are returned unchanged. Otherwise the result is exactly
		/// maxlen long: "abcdef" with maxlen 5 gives "abc..", and so does "abcde".
		/// </summary>
		public static string LimitString(string str, int maxlen)
		{
			if (str == null) { return null; }
			if (str.Length < maxlen) { return str; }
			return str.Substring(0, maxlen - 2) + "..";
		}

		public static bool ToBoolean(string str, bool defval)
		{		
			if (str == null || str == "") { return defval; }
			// Convert.ToBoolean accepts "true" or "false" in any case and throws FormatException
			// for other text.
			return Convert.ToBoolean(str);
		}

		public static bool IsActiveForm(Form form)
		{
			return Form.ActiveForm == form;
		}
		/// <summary>
		/// 判断一个控件是否是在设计状态下
		/// </summary>
		/// <param name="ctrl"></param>
		/// <returns></returns>
		public static bool IsDesignMode(Control ctrl)
		{
			// Parents are checked as well, because a child control can have no Site while the
			// control hosting it is in the designer.
			if(ctrl.Site != null && ctrl.Site.DesignMode)
			{
				return true;
			}
			return ctrl.Parent != null && IsDesignMode(ctrl.Parent);
		}

		/// <summary>
		/// The method brings the form forward, along with its MDI parent through recursion. It
		/// turns a minimized form into a maximized one, not a normal one, then walks up from the
		/// control, selecting each tab page in its DragDropTabControl and activating each control
		/// in its container.
		/// </summary>
		public static void MakeVisible(Control ctrl)
		{
			if (ctrl == null) { throw new ArgumentNullException("ctrl"); }
			Form form = ctrl as Form;
			if (form == null) { form = ctrl.FindForm(); }
			if (form == null) { return; }

			if (form.IsMdiChild)
			{
				MakeVisible(form.MdiParent);
				form.BringToFront();
			}

			form.Show();
			form.Activate();

			if (form.WindowState == FormWindowState.Minimized)
			{
				form.WindowState = FormWindowState.Maximized;
			}

			while (ctrl != null)
			{				
				// The walk stops at the top-level control, so the form itself is never activated
				// through a container.
				if (ctrl.Parent == null) { return; }
				
				
				TabPage tabpage = ctrl as TabPage;				
				if (tabpage != null)
				{
					// .SelectTab(tabpage) 将导致系统的BUG，原因未知
					DragDropTabControl tctrl = (DragDropTabControl)tabpage.Parent;
					tctrl.SelectedIndex = tctrl.TabPages.IndexOf(tabpage);
				}
				ctrl.GetContainerControl().ActivateControl(ctrl);
				ctrl = ctrl.Parent;
			}
		}


		public static void SetTimeout(int ms, EventHandler handler)
		{
			SetTimeout(ms, handler, null, null);
		}

		/// <summary>
		/// The delay runs through AsyncManager.SetTimeout. The source and args are captured and
		/// passed as given, which is null for the two-argument overload.
		/// </summary>
		public static void SetTimeout(int ms, EventHandler handler, object source, EventArgs args)
		{
			AsyncManager.SetTimeout(
				TimeSpan.FromMilliseconds(ms),
				delegate()
				{
					handler(source, args);
				});
		}

		public static string GetCustomerStatusText(string status)
		{
			// Unknown codes, including null, are returned unchanged as their own display text.
			switch (status)
			{
				case "WAIT":
					return "Waiting";

				case "VISIT":
					return "Browsing";

				case "INVITE":
					return "Inviting";

				case "SERVICE":
					return "Chatting";

				case "NOASK":
					return "Busy..";

				default:
					return status;
			}
		}

		/// <summary>
		/// The queue and flag are shared by SafeQueueThread and ThreadFunc, and the queue object is
		/// used as their lock.
		/// </summary>
		private static Queue<ThreadItem> _threaditems = new Queue<ThreadItem>();
		private static bool _threadrun = false;		

		private class ThreadItem
		{
			public WaitCallback Callback;
			public object State;
		}

		public static void SafeQueueThread(WaitCallback callback)
		{
			SafeQueueThread(callback, null);
		}

		public static void SafeQueueThread(WaitCallback callback, object state)
		{
			if (callback == null) { throw new ArgumentNullException("callback"); }
			lock (_threaditems)
			{
				// A worker is started only when none is flagged as running, so queued callbacks
				// run one at a time in the order they were queued.
				if (!_threadrun)
				{
					_threadrun = true;
					ThreadPool.QueueUserWorkItem(new WaitCallback(ThreadFunc));
				}

				ThreadItem item = new ThreadItem();
				item.Callback = callback;
				item.State = state;
				_threaditems.Enqueue(item);
			}
		}

		/// <summary>
		/// The worker returns when it finds the queue empty while holding the lock, and the finally
		/// block clears the flag so the next enqueue starts a new worker.
		/// </summary>
		private static void ThreadFunc(object state)
		{
			try
			{
				while (true)
				{
					ThreadItem item;
					lock (_threaditems)
					{
						if (_threaditems.Count == 0) { return; }
						item = _threaditems.Dequeue();
					}
					item.Callback(item.State);
				}
			}
			finally
			{
				_threadrun = false;
			}
		}

		private static Dictionary<string, Image> images = new Dictionary<string, Image>();
		private static object loadimagelock = new object();

		/// <summary>
		/// On a cache hit the callback runs synchronously on the caller's thread. On a miss it runs
		/// on the queue worker and receives null if fetching or decoding fails. Images are cached
		/// only when cahceit is true.
		/// </summary>
		public static void LoadImage(string url, bool cahceit, Action<Image> callback)
		{
			Image img;
			if (images.TryGetValue(url, out img))
			{
				callback(img);
				return;
			}

			SafeQueueThread(
				delegate(object state)
				{
					try
					{
						try
						{
							lock (loadimagelock)
							{								
								// 因为loadimagelock会导至其它等待中的加载图片开启新的请求
								// 这里需要再检查一次
								if (!images.TryGetValue(url, out img))
								{
									using (WebResponse res = WebRequest.Create(url).GetResponse())
									{
										// 图片在使用期间需要保持数据流可用，所以先复制到内存流中
										MemoryStream ms = new MemoryStream();
										using (Stream rs = res.GetResponseStream())
										{
											rs.CopyTo(ms);
										}
										ms.Position = 0;
										img = Image.FromStream(ms);
									}

									if (cahceit)
									{
										images.Add(url, img);
									}
								}
							}
						}
						catch
						{
							callback(null);
							return;
						}

						callback(img);
					}
					catch (Exception)
					{
					}
				});
		}

		private static Dictionary<string, Image> menuThumbnails = new Dictionary<string, Image>();
		/// <summary>
		/// Only the 16x16 thumbnail is kept, in menuThumbnails, and it is stored together with
		/// item.Image inside the AsyncManager callback. The full image is loaded with caching off.
		/// </summary>
		public static void LoadImageForMenuItem(ToolStripMenuItem item, string url)
		{
			Image thb;
			if (menuThumbnails.TryGetValue(url, out thb))
			{
				item.Image = thb;
				return;
			}

			LoadImage(url, false,
				delegate(Image img)
				{
					if(img == null){ return; }

					Image small = img.GetThumbnailImage(16, 16, GetThumbnailImageAbort, IntPtr.Zero);
					AsyncManager.AddCallback(delegate()
					{
						menuThumbnails[url] = small;
						item.Image = small;
					});
				}
				);
		}

		/// <summary>
		/// GetThumbnailImage requires an abort callback, and returning false means the thumbnail is
		/// never aborted.
		/// </summary>
		private static bool GetThumbnailImageAbort()
		{
			return false;
		}

		public static void PlaySound(string soundName)
		{
			string settingid = null;
			// Only "type", "ring" and "visitor" have a setting. "visitor" also switches to the
			// "online" file name. "newemail" and any other name go straight to Sound\<name>.mp3.
			switch (soundName.ToLower())
			{
				case "type":
					settingid = "SoundMessage";
					break;
				case "ring":
					settingid = "SoundRequest";
					break;
				case "visitor":
					soundName = "online";
					settingid = "SoundVisitor";
					break;
				case "newemail":
					break;
			}

			if (settingid != null && MyApp.AppClient != null)
			{
				// The configured sound is used only when AppClient exists, its UseOnlineSound
				// property is not "False" and the setting is non-empty.
				if (!MyApp.AppClient.PriPropEquals("False", "UseOnlineSound"))
				{
					string sound = MyApp.Settings[settingid];
					if (!string.IsNullOrEmpty(sound))
					{
						DownloadAndPlay(sound, soundName);
						return;
					}
				}
			}

			PlaySoundFile("Sound\\" + soundName + ".mp3");
		}

		static object downsoundlock = new object();
		public static void DownloadAndPlay(string sound, string soundName)
		{
			// Names containing invalid file-name characters, which include path separators, are
			// rejected, so the downloaded file always lands in the sound folder.
			if (sound.IndexOfAny(Path.GetInvalidFileNameChars()) != -1)
			{
				return;
			}

			string userpath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
			userpath = Path.Combine(userpath, "LorriVex");
			if (!Directory.Exists(userpath))
			{
				Directory.CreateDirectory(userpath);
			}

			userpath = Path.Combine(userpath, "SydeLio");
			if (!Directory.Exists(userpath))
			{
				Directory.CreateDirectory(userpath);
			}

			userpath = Path.Combine(userpath, "sound");
			if (!Directory.Exists(userpath))
			{
				Directory.CreateDirectory(userpath);
			}

			string filepath = Path.Combine(userpath, sound + ".mp3");
			// A sound downloaded earlier is reused from disk without a new request.
			if (File.Exists(filepath))
			{
				PlaySoundFile(filepath);
				return;
			}

			string url = MyApp.SiteUrl + "webconsole/Sound/" + sound + ".mp3";

			ThreadPool.QueueUserWorkItem(
				delegate(object state)
				{
					// 一次只允许下载一个，多了会导致上传文件附件问题
					// 经常发生错误
					lock (downsoundlock)
					{
						try
						{
							using (HttpWebResponse response = (HttpWebResponse)WebRequest.Create(url).GetResponse())
							{
								byte[] buffer = new byte[64 * 1024];
								using (Stream stream = response.GetResponseStream())
								{
									using (FileStream file = new FileStream(filepath, FileMode.Create, FileAccess.ReadWrite))
									{
										while (true)
										{
											int n = stream.Read(buffer, 0, buffer.Length);
											if (n == 0) { break; }

											file.Write(buffer, 0, n);
										}
									}
								}
							}

							PlaySoundFile(filepath);
						}
						catch (Exception)
						{
							try
							{
								PlaySoundFile("Sound\\" + soundName + ".mp3");
								// The partial file is deleted so that a later call downloads the
								// sound again instead of playing a broken file.
								if (File.Exists(filepath))
								{
									File.Delete(filepath);
								}
							}
							catch (Exception) { }
						}
					}
				});
		}

		public static void PlaySoundFile(string soundFilePath)
		{
			AsyncManager.AddCallback(delegate() {
				// Path.Combine returns the second path unchanged when it is rooted, so downloaded
				// absolute paths are kept while "Sound\..." resolves against the working
				// directory.
				soundFilePath = Path.Combine(Directory.GetCurrentDirectory(), soundFilePath);
				try { MCI.Play(soundFilePath); } catch (DllNotFoundException) { }
			});
		}		

		public class MCI
		{
			[DllImport("winmm.dll", CharSet = CharSet.Auto)]
			private static extern int mciSendString(string lpstrCommand, StringBuilder lpstrReturnString, int uReturnLength, int hwndCallback);

			[DllImport("kernel32.dll", CharSet = CharSet.Auto)]
			private static extern int GetShortPathName(string lpszLongPath, StringBuilder shortFile, int cchBuffer);

			/// <summary>
			/// Play ignores any call within 100 ms of the last accepted one. For example, two
			/// sounds 50 ms apart play only the first.
			/// </summary>
			private static DateTime _lastplaytime = DateTime.Now;
			private static string GetShortPathName(string filename)
			{
				StringBuilder sb = new StringBuilder();
				sb.EnsureCapacity(256);
				GetShortPathName(filename, sb, sb.Capacity);
				return sb.ToString();
			}

			private static string mciSendString(string command)
			{
				StringBuilder sb = new StringBuilder();
				sb.EnsureCapacity(1000);
				// The return buffer holds 1000 characters, and 0 for hwndCallback requests no
				// notification window.
				mciSendString(command, sb, sb.Capacity, 0);
				return sb.ToString();
			}

			public static void Play(string filename)
			{
				if ((DateTime.Now - _lastplaytime).TotalMilliseconds < 100)
				{
					return;
				}

				_lastplaytime = DateTime.Now;

				// Closing everything first frees the "media" alias so it can be opened again,
				// which means a new sound cuts off the one still playing.
				mciSendString("close all");
				mciSendString("open \"" + filename + "\" alias media");
				mciSendString("play media");
			}
		}

		public static string JsonToTableRow(string msg)
		{
			if (string.IsNullOrEmpty(msg) || msg == "[]")
			{
				return "";
			}
            
            try
            {
				string json = Regex.Replace(msg, @"\\x[0-9A-Fa-f]{2}",
					delegate(Match m) { return @"\u00" + m.Value.Substring(2, 2); });

				StringBuilder sb = new StringBuilder();
				JArray ja = (JArray)JsonConvert.DeserializeObject(json);

				foreach (JToken item in ja)
				{
					JObject jo = (JObject)item;

					JValue enable = jo["enable"] as JValue;
					// Items whose "enable" is false are skipped. Items without "enable" are shown.
					if (enable != null && !Convert.ToBoolean(enable.ToObject(typeof(bool)))) { continue; }

					String text = Convert.ToString(jo["text"]);
					String value = Convert.ToString(jo["value"]);
					sb.Append("<tr>");
					sb.Append("<td>");
					sb.Append(HtmlEncode(text));
					sb.Append("</td>");
					sb.Append("<td>:</td>");
					sb.Append("<td>");
					sb.Append(HtmlEncode(value, true));
					sb.Append("</td>");
					sb.Append("</tr>");					
				}

				return sb.ToString();
			}
			catch (Exception)
			{
				// Any parse or cast failure, such as a non-array or an item that is not an object,
				// yields a single "Custom" row holding the encoded raw message.
				return "<tr><td>Custom</td><td>" 
					+ HtmlEncode(msg) + "</td></tr>";
			}
		}

		/// <summary>
		/// This opens a SaveFileDialog, so it should be called from the UI thread. The request
		/// carries the app's cookies, and any error is shown in a message box.
		/// </summary>
		public static void DownloadFile(string url, string filename)
		{
			HttpWebResponse res = null;
			Stream stream = null;
			Stream file = null;
			try
			{
				HttpWebRequest req = (HttpWebRequest)WebRequest.Create(url);
				req.CookieContainer = MyApp.AppCookie;
				req.AllowAutoRedirect = true;
				res = (HttpWebResponse)req.GetResponse();

				string cd = res.GetResponseHeader("Content-Disposition");
				if (cd != null)
				{
					int pos = cd.IndexOf("filename=");
					if (pos != -1)
					{
						// Everything after "filename=" is taken, with quotes removed, and it
						// replaces the default only if more than 5 characters remain. For example,
						// attachment; filename="report.pdf" gives report.pdf.
						cd = cd.Substring(pos + "filename=".Length);
						cd = cd.Replace("\"", "").Replace("'", "");
						if (cd.Length > 5)
						{
							filename = cd;
						}
					}
				}

				SaveFileDialog save = new SaveFileDialog();
				save.FileName = filename;
				if (DialogResult.OK != save.ShowDialog())
				{
					// If the user cancels, the method returns without reading the body, and the
					// finally block still closes the response.
					return;
				}

				
				using (stream = res.GetResponseStream())
				{
					byte[] buffer = new byte[64 * 1024];
					using (file = save.OpenFile())
					{
						while (true)
						{
							int n = stream.Read(buffer, 0, buffer.Length);
							if (n == 0) { break; }

							file.Write(buffer, 0, n);
						}
					}
				}
			}
			catch (Exception e)
			{
                MessageBox.Show(e.Message);
            }
            finally
            {
                if (res != null) { res.Close(); }
            }
        }
	}
}
