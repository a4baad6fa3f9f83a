/*
 * Hosts an MSHTML document inside a Windows Forms control and links the two. EnsureDocument
 * creates the document once and attaches the nested OleClientSiteImpl as its site. LoadAboutBlank
 * writes markup directly. LoadDocument loads a URL, then either pumps messages until readyState is
 * "complete" or polls with a timer, and raises DocumentReady when done. UpdateDocUI copies the
 * control's font, colors, direction and enabled state onto the body style, but only when
 * ApplyControlStyle is set. PreProcessMessage forwards keyboard messages to the document, and
 * script calls back into the host through the External object.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using SydeLio.olelib;
using mshtml;
using System.Diagnostics;
using System.Collections;
using System.Runtime.InteropServices;
using System.ComponentModel.Design;
using System.ComponentModel;
using System.Threading;
using System.Reflection;

namespace SydeLio
{
#pragma warning disable CA1416 // Проверка совместимости платформы
	

	[ComVisible(true)]
	public partial class HtmlControl : Control
	{
		/// <summary>
		/// Each of these applet entry points is called by the instance wrappers below with this
		/// control's window handle.
		/// </summary>
		[DllImport("Inetcpl.cpl")]
		public static extern void LaunchInternetControlPanel(IntPtr hwnd);

		[DllImport("Inetcpl.cpl")]
		public static extern void LaunchConnectionDialog(IntPtr hwnd);

		[DllImport("Inetcpl.cpl")]
		public static extern void LaunchPrivacyDialog(IntPtr hwnd);
		
		[DllImport("Inetcpl.cpl")]
		public static extern void LaunchSecurityDialog(IntPtr hwnd);

		/// <summary>
		/// Reading this.Handle creates the window handle if it does not exist yet.
		/// </summary>
		public void LaunchInternetControlPanel()
		{
			LaunchInternetControlPanel(this.Handle);
		}

		public void LaunchConnectionDialog()
		{
			LaunchConnectionDialog(this.Handle);
		}

		public void LaunchPrivacyDialog()
		{
			LaunchPrivacyDialog(this.Handle);
		}

		public void LaunchSecurityDialog()
		{
			LaunchSecurityDialog(this.Handle);
		}		
		
		//==============================================================
		[ComVisible(true)]
		public class External
		{
			/// <summary>
			/// GetExternal hands this object to the document, so script sees it as window.external.
			/// It keeps the owning control to reach the document and ExternalTarget.
			/// </summary>
			HtmlControl _ctrl;
			
			public External(HtmlControl ctrl)
			{
				_ctrl = ctrl;
			}
			
			/// <summary>
			/// Gives script whatever component is assigned to ExternalTarget, or null when none is
			/// set.
			/// </summary>
			public Object Target {
				get{ return _ctrl._external_target; }
			}
			
			public Object Control {
				get{ return _ctrl; }
			}
			
			public string GetString(string str)
			{
				return Localizer.Instance.GetString(str);
			}
			
			/// <summary>
			/// Resolves url the way the page would: the href of a base element wins, otherwise the
			/// current window location is used, and the Uri constructor combines a relative url
			/// with it. Only http and https results go to the shell, so other schemes such as
			/// javascript or file do nothing.
			/// </summary>
			public void OpenOuterBrowser(string url) {
				
				string baseref = null;
				mshtml.IHTMLDocument3 _doc3 = (mshtml.IHTMLDocument3)_ctrl._doc;
				mshtml.IHTMLElementCollection elems = _doc3.getElementsByTagName("base");
				// Later base elements overwrite earlier ones, so when several carry a non-empty
				// href the last one in document order is used.
				foreach (mshtml.IHTMLElement item in elems)
				{
					string refer = Convert.ToString(item.getAttribute("href", 0));
					if (!string.IsNullOrEmpty(refer))
						baseref = refer;
				}
				
				if (string.IsNullOrEmpty(baseref))
					baseref = _ctrl._doc.parentWindow.location.href;
				
				// Throws UriFormatException if baseref is not absolute or url is malformed; the
				// exception propagates back to the calling script.
				Uri u = new Uri(new Uri(baseref), url);
				if (u.Scheme == "http" || u.Scheme == "https")
				{
					System.Diagnostics.Process p = new System.Diagnostics.Process();
					p.StartInfo.FileName = u.ToString();
					// UseShellExecute makes the system open the URL with its registered handler
					// instead of treating it as an executable path.
					p.StartInfo.UseShellExecute = true;
					p.Start();
				}
				
			}
		}
		//==============================================================
		
		private External _ext;
		private object _external_target;
		/// <summary>
		/// When true, ShowContextMenu reports failure to the document after showing any control
		/// menus.
		/// </summary>
		private bool _enableContextMenu;

		/// <summary>
		/// Null until EnsureDocument runs. Window, UpdateDocUI, OnResize, the focus handlers and
		/// PreProcessMessage check for null before using it.
		/// </summary>
		private HTMLDocument _doc;
		/// <summary>
		/// Site object given to the document; OnResize also uses it to compute the view rectangle.
		/// </summary>
		private OleClientSiteImpl oleimpl;

		public HtmlControl()
		{
			this.Text = "HtmlControl";
			_ext = new External(this);
			// This runs UpdateDocUI, which returns at once because ApplyControlStyle is still
			// false and no document exists yet.
			this.BackColor = Color.White;
			this.EnabledChanged += new EventHandler(HtmlControlBase_EnabledChanged);
		}

		private void HtmlControlBase_EnabledChanged(object sender, EventArgs e)
		{
			UpdateDocUI();	
		}

		
		
		/// <summary>
		/// These inherited properties are hidden from the property grid and from designer
		/// serialization; their behaviour is unchanged.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public new System.Windows.Forms.ImeMode ImeMode { get { return base.ImeMode; } set { base.ImeMode = value; } }
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override string Text { get { return base.Text; } set { base.Text = value; } }
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override bool AllowDrop { get { return base.AllowDrop; } set { base.AllowDrop = value; } }
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override Cursor Cursor { get { return base.Cursor; } set { base.Cursor = value; } }
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override Image BackgroundImage { get { return base.BackgroundImage; } set { base.BackgroundImage = value; } }

		/// <summary>
		/// The color, direction and font setters call UpdateDocUI, so with ApplyControlStyle on the
		/// document body follows the control immediately.
		/// </summary>
		public override Color ForeColor { 
			get { return base.ForeColor; }
			set { 
				base.ForeColor = value; 
				UpdateDocUI();
			} 
		}
		
		[DefaultValue(typeof(Color),"White")]
		public override Color BackColor { 
			get { return base.BackColor; }
			set { 
				base.BackColor = value; 
				UpdateDocUI();
			} 
		}
		
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override System.Windows.Forms.RightToLeft RightToLeft { 
			get { return base.RightToLeft; }
			set { 
				base.RightToLeft = value; 
				UpdateDocUI();
			} 
		}

		//=============================
		[DefaultValue(null),TypeConverter(typeof(ContainerComponentsConverter))]
		public object ExternalTarget { get { return _external_target; } set { _external_target = value; } }
		//=============================
		
		class ContainerComponentsConverter : ReferenceConverter
		{
			public ContainerComponentsConverter()
				: base(typeof(IComponent))
			{
			}
			
			/// <summary>
			/// Fills the designer drop-down for ExternalTarget: null first, then every component in
			/// the design container whose type carries ComVisibleAttribute, inherited attributes
			/// included. Only the attribute's presence is tested, not its value.
			/// </summary>
			public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
			{
				ArrayList objs = new ArrayList();
				
				objs.Add(null);
				
				foreach (IComponent c in context.Container.Components)
				{
					object[] comvisible = c.GetType().GetCustomAttributes(typeof(ComVisibleAttribute), true);
					if (comvisible != null && comvisible.Length > 0)
					{
						objs.Add(c);
					}
				}

				return new StandardValuesCollection(objs);

			}
		}

		//=============================
		[DefaultValue(false)]
		public bool EnableContextMenu { get { return _enableContextMenu; } set { _enableContextMenu = value; } }
		//=============================
		
		[Browsable(false)]
		public HTMLDocument Document
		{
			get { return _doc; }
		}

		[Browsable(false)]
		public HTMLWindow2 Window
		{
			// The cast assumes the document's parent window implements HTMLWindow2.
			get
			{
				if (_doc == null)
					return null;
				return (HTMLWindow2)_doc.parentWindow;
			}
		}

		/// <summary>
		/// Raised right after LoadAboutBlank writes markup, or when a URL load reaches "complete"
		/// through the private WaitDocument paths.
		/// </summary>
		public event EventHandler DocumentReady;



		public void EnsureDocument()
		{
			if (_doc == null)
			{
				// The document is created once and reused, so later loads replace content in the
				// same document object.
				_doc = new HTMLDocumentClass();

				// The site is attached before Show so the document can query it for host settings,
				// the window context and window.external.
				oleimpl = new OleClientSiteImpl(this);

				((IOleObject)_doc).SetClientSite(oleimpl);
				((IOleDocumentView)_doc).Show(-1);

			}
		}

		public void LoadAboutBlank()
		{
			// The default markup holds only a meta tag requesting the newest document mode and an
			// empty body.
			LoadAboutBlank("<html><head><meta http-equiv='X-UA-Compatible' content='IE=edge' /></head><body></body></html>");
		}


		public void LoadAboutBlank(string contenthtml)
		{
			EnsureDocument();

			IHTMLDocument2 doc = (IHTMLDocument2)_doc;

			object missing = System.Reflection.Missing.Value;
			doc.open("about:blank", missing, missing, missing);

			doc.write(contenthtml);
			doc.write("<script>window.onerror=function(a,b,c){return false;}</script>");  // do not show script errors
			// Script calls to window.open are rerouted to External.OpenOuterBrowser, so new
			// windows open in the shell's browser.
			doc.write("<script>window.open=function(url){window.external.OpenOuterBrowser(url)}</script>");
			doc.close();

			// The content is written synchronously, so styling and DocumentReady happen at once
			// without polling.
			UpdateDocUI();

			if (DocumentReady != null)
				DocumentReady(this, EventArgs.Empty);
		}

		/// <summary>
		/// With waitdoc true the call blocks until loading completes. With false it returns at once
		/// and DocumentReady fires later from a timer.
		/// </summary>
		public void LoadDocument(string url, bool waitdoc)
		{
			EnsureDocument();

			IMoniker mk = OleHelper.CreateURLMoniker(url);
			((IPersistMoniker)_doc).Load(false, mk, null, 0);

			WaitDocument(waitdoc);
		}

		/// <summary>
		/// This public blocking wait applies UpdateDocUI but never raises DocumentReady. It pumps
		/// messages every 10 ms, so other handlers can run during the loop, and it does not return
		/// until readyState becomes "complete".
		/// </summary>
		public void WaitDocument()
		{
			if (_doc.readyState == "complete") 
				return;

			Application.DoEvents();
			while (true)
			{
				if (_doc.readyState == "complete") 
				{
					UpdateDocUI();
					break;
				}

				Thread.Sleep(10);

				Application.DoEvents();

			}
		}

		private void WaitDocument(bool waitdoc)
		{
			// If loading has already finished here, neither UpdateDocUI nor DocumentReady runs.
			if (_doc.readyState == "complete") 
				return;
			
			if (waitdoc)
			{
				// DoEvents keeps the UI thread processing messages between readyState checks.
				Application.DoEvents();
				while (true)
				{
					if (_doc.readyState == "complete") 
					{
						UpdateDocUI();
						if (DocumentReady != null)
							DocumentReady(this, EventArgs.Empty);
						break;
					}

					Thread.Sleep(10);

					Application.DoEvents();

				}
			
			}
			else {
				// Each non-blocking load starts its own 10 ms timer, and wait_timer_Tick disposes
				// it once completion is seen.
				System.Windows.Forms.Timer sc = new System.Windows.Forms.Timer();
				sc.Interval = 10;
				sc.Tick += new EventHandler(wait_timer_Tick);
				sc.Start();

			}
		}


		private void wait_timer_Tick(object sender, EventArgs e)
		{
			// An exception while reading readyState stops polling by disposing the timer;
			// DocumentReady is then never raised.
			try
			{
				if (_doc.readyState == "complete") 
				{
					System.Windows.Forms.Timer sc = (System.Windows.Forms.Timer)sender;
					sc.Dispose();
					UpdateDocUI();
					
					if (DocumentReady != null)
						DocumentReady(this, EventArgs.Empty);
				}
			}
			catch
			{
				System.Windows.Forms.Timer sc = (System.Windows.Forms.Timer)sender;
				sc.Dispose();
			}
			
		}		

		
		private void waitform_Ready(object sender, EventArgs e)
		{
			UpdateDocUI();
			if (DocumentReady != null)
				DocumentReady(this, EventArgs.Empty);	
		}		
		
		//==============================
		private bool _acs;
		[ DefaultValue(false) ]
		public bool ApplyControlStyle { get { return _acs; } set { _acs = value; } }
		private void UpdateDocUI()
		{
			
			// With ApplyControlStyle off, the page keeps its own styling and disabling the control
			// does not disable the body.
			if (!_acs)
				return;
			
			if (_doc != null && _doc.body != null)
			{
				HTMLDocument doc = _doc;
				DispHTMLBody body = (DispHTMLBody)doc.body;
				
				bool inactive = !this.Enabled;
				body.disabled = inactive;
				
				IHTMLStyle style = body.style;

				IHTMLStyle2 style2 = (IHTMLStyle2)style;
				style2.direction = (RightToLeft == RightToLeft.Yes) ? "rtl" : "";
				style.fontFamily = this.Font.FontFamily.Name;
				// The invariant culture keeps a decimal point, so a 9.75 point font becomes
				// "9.75pt" even where the current culture uses a comma.
				style.fontSize = this.Font.SizeInPoints.ToString(System.Globalization.CultureInfo.InvariantCulture) + "pt";
				style.fontWeight = this.Font.Bold ? "bold" : "";
				style.fontStyle = this.Font.Italic ? "italic" : "";
				// With both flags set this gives "underline line-through " with a trailing space;
				// with neither it gives an empty string.
				style.textDecoration = (this.Font.Underline ? "underline " : "") + 
					(this.Font.Strikeout ? "line-through " : "");
				
				// ColorTranslator.ToHtml yields a known color name or a #RRGGBB string, and CSS
				// accepts both.
				style.backgroundColor = ColorTranslator.ToHtml(this.BackColor);
				style.color = ColorTranslator.ToHtml(this.ForeColor);

			}
		}
		
		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			
			// Nothing happens before EnsureDocument. After it, the document view is kept at the
			// size of the client area.
			if (oleimpl != null && _doc != null)
			{
				RECT r = oleimpl.GetCtrlRect();
				((IOleDocumentView)_doc).SetRect(ref r);
			}
		}
		
		//=============================
		public override Font Font { 
			get { return base.Font; }
			set { 
				base.Font = value; 
				UpdateDocUI();
			} 
		}		

		
		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus(e);

			try
			{
				// UIActivate(-1) makes the view UI-active. Focus then goes to the active element
				// if it is a control element, otherwise to the window, and COM errors are
				// swallowed.
				if (_doc != null)
				{
					((IOleDocumentView)_doc).UIActivate(-1);
					if (Document.activeElement is IHTMLControlElement)
						((IHTMLControlElement)Document.activeElement).focus();
					else
						_doc.parentWindow.focus();
				}
			}
			catch
			{
			}
		}

		protected override void OnLostFocus(EventArgs e)
		{
			base.OnLostFocus(e);
			
			try
			{
				if (_doc != null)
				{
					((IOleDocumentView)_doc).UIActivate(0);
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Copies the message into an MSG with 32-bit fields for the document's active object. If a
		/// handle or parameter does not fit, ToInt32 throws OverflowException and the message
		/// bypasses the document.
		/// </summary>
		public override bool PreProcessMessage(ref Message msg)
		{
			if (_doc == null)
				return base.PreProcessMessage(ref msg);
			
			MSG msg2 = new MSG();
			try
			{
				msg2.hwnd = msg.HWnd.ToInt32();
				msg2.lParam = msg.LParam.ToInt32();
				msg2.wParam = msg.WParam.ToInt32();
				msg2.message = msg.Msg;
			}
			catch (OverflowException)
			{
				return base.PreProcessMessage(ref msg);
			}

			switch (msg.Msg)
			{
				case 256:
					{
						int wp;
						try
						{
							wp = msg.WParam.ToInt32();
						}
						catch (OverflowException)
						{
							return base.PreProcessMessage(ref msg);
						}
						// A wParam of 17 goes straight to the base handling and never reaches the
						// document.
						if (wp == 17)
						{
							return base.PreProcessMessage(ref msg);
						}
						// The modifier state is ORed in, so only a bare F5 is swallowed by
						// returning true. F5 with Shift gives F5|Shift, which fails the equality
						// test.
						Keys mod = (Keys)wp | ModifierKeys;
						if (mod == Keys.F5)
							return true;
						
						// Tab goes to the document first so it can move focus among its elements,
						// and then to WinForms.
						if ((mod & Keys.KeyCode) == Keys.Tab)
						{
							((IOleInPlaceActiveObject)_doc).TranslateAccelerator(ref msg2);

							object obj = Document.activeElement;
							
							return base.PreProcessMessage(ref msg);
						}

						// do not translate Backspace key !!!!
						if ((mod & Keys.KeyCode) != Keys.Back)
							((IOleInPlaceActiveObject)_doc).TranslateAccelerator(ref msg2);

						return base.PreProcessMessage(ref msg);

					}
				// For this message and any unlisted one, the document translates it and false is
				// returned so normal dispatch still happens.
				case 258:
					{
						((IOleInPlaceActiveObject)_doc).TranslateAccelerator(ref msg2);
						return false;
					}
				case 257:
				default:
					{

						((IOleInPlaceActiveObject)_doc).TranslateAccelerator(ref msg2);
						return false;
					}
				// These messages skip the document and go only to the base handling.
				case 15:
				case 275:
				case 512:
				case 1169:
				case 280:
					{
						break;
					}
			}
			return base.PreProcessMessage(ref msg);
		}
		
#pragma warning restore CA1416 // Проверка совместимости платформы
	}

		
	
	
}
