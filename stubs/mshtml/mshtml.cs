// Stand-in for mshtml, Internet Explorer's document object model (the Microsoft.mshtml interop
// assembly), which can't run under Mono: there is no COM and no Internet Explorer. Only the members
// the client calls. The document keeps the HTML the code writes and builds (a small tolerant parser
// turns it into elements), and shows it as text in the control that hosts it: block elements and
// table rows start lines, a button is a framed label, and a click on a button or an element whose
// onclick is set runs that onclick: a delegate or a dispatch object the code assigned, or the
// script "window.external.Target.Method('a','b')", which is called on the host's external object.
// Other script is kept and not run (execScript keeps its text).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using SydeLio.olelib;

namespace mshtml
{
	public interface IHTMLStyle
	{
		string cssText { get; set; }
		string fontFamily { get; set; }
		string fontSize { get; set; }
		string fontWeight { get; set; }
		string fontStyle { get; set; }
		string textDecoration { get; set; }
		string backgroundColor { get; set; }
		string color { get; set; }
		string width { get; set; }
		string height { get; set; }
		string display { get; set; }
		string cursor { get; set; }
		string padding { get; set; }
		string paddingBottom { get; set; }
		string borderBottom { get; set; }
	}

	public interface IHTMLStyle2
	{
		string direction { get; set; }
		string position { get; set; }
	}

	public interface IHTMLElement
	{
		string tagName { get; }
		string id { get; set; }
		string innerText { get; set; }
		string innerHTML { get; set; }
		string outerHTML { get; }
		IHTMLStyle style { get; }
		void insertAdjacentHTML(string where, string html);
		void setAttribute(string strAttributeName, object AttributeValue, int lFlags = 1);
		object getAttribute(string strAttributeName, int lFlags = 0);
		void click();
	}

	public interface IHTMLElement2
	{
		IHTMLElement insertAdjacentElement(string where, IHTMLElement insertedElement);
		int scrollTop { get; set; }
		int scrollHeight { get; }
		int clientHeight { get; }
	}

	public interface IHTMLDOMNode
	{
		IHTMLDOMNode appendChild(IHTMLDOMNode newChild);
		IHTMLDOMNode removeNode(bool fDeep = false);
		object ownerDocument { get; }
	}

	public interface IHTMLControlElement
	{
		void focus();
	}

	public interface IHTMLInputElement
	{
		string type { get; set; }
	}

	public interface IHTMLElementCollection : IEnumerable
	{
		int length { get; }
	}

	public interface DispHTMLBody : IHTMLElement, IHTMLElement2, IHTMLDOMNode
	{
		bool disabled { get; set; }
	}

	public interface DispHTMLTableCell : IHTMLElement, IHTMLElement2, IHTMLDOMNode
	{
		string title { get; set; }
	}

	public interface HTMLTableCell : DispHTMLTableCell { }

	public interface HTMLTableRow : IHTMLElement, IHTMLDOMNode
	{
		object insertCell(int index = -1);
	}

	public interface HTMLTable : IHTMLElement, IHTMLDOMNode
	{
		object cellSpacing { get; set; }
		object insertRow(int index = -1);
	}

	public interface HTMLButtonElement : IHTMLElement, IHTMLDOMNode
	{
		bool disabled { get; set; }
		object onclick { get; set; }
		object onfocus { get; set; }
	}

	public interface IHTMLLocation
	{
		string href { get; set; }
	}

	public interface IHTMLWindow2
	{
		IHTMLLocation location { get; }
		object execScript(string code, string language = "JScript");
		void focus();
	}

	public interface HTMLWindow2 : IHTMLWindow2 { }

	public interface IElementBehaviorSite { }

	public interface DispHTMLDocument
	{
		IHTMLElement body { get; }
		IHTMLElement documentElement { get; }
		IHTMLElement activeElement { get; }
		IHTMLWindow2 parentWindow { get; }
		string readyState { get; }
		IHTMLElement createElement(string eTag);
	}

	public interface HTMLDocument : DispHTMLDocument { }

	public interface IHTMLDocument2
	{
		IHTMLElement body { get; }
		IHTMLElement activeElement { get; }
		IHTMLWindow2 parentWindow { get; }
		string readyState { get; }
		IHTMLElement createElement(string eTag);
		object open(string url, object name, object features, object replace);
		void write(params object[] psarray);
		void close();
	}

	public interface IHTMLDocument3
	{
		IHTMLElement documentElement { get; }
		IHTMLElementCollection getElementsByTagName(string v);
	}

	/// <summary>A node of the stand-in's tree: an element or a text.</summary>
	public abstract class HTMLNode
	{
		internal HTMLElementImpl parent;
		internal abstract void Write(StringBuilder sb);
		internal abstract void Text(StringBuilder sb);
	}

	class HTMLTextNode : HTMLNode
	{
		internal string text;
		internal override void Write(StringBuilder sb) { sb.Append(WebUtility.HtmlEncode(text)); }
		internal override void Text(StringBuilder sb) { sb.Append(text); }
	}

	class HTMLStyleImpl : IHTMLStyle, IHTMLStyle2
	{
		internal readonly List<KeyValuePair<string, string>> props = new List<KeyValuePair<string, string>>();
		internal Action changed;

		internal string Get(string name)
		{
			foreach (var p in props)
				if (p.Key == name) return p.Value;
			return "";
		}

		internal void Set(string name, string value)
		{
			props.RemoveAll(p => p.Key == name);
			if (!string.IsNullOrEmpty(value)) props.Add(new KeyValuePair<string, string>(name, value));
			if (changed != null) changed();
		}

		public string cssText
		{
			get { return string.Concat(props.Select(p => p.Key + ":" + p.Value + ";")); }
			set
			{
				props.Clear();
				foreach (string decl in (value ?? "").Split(';'))
				{
					int i = decl.IndexOf(':');
					if (i > 0) props.Add(new KeyValuePair<string, string>(decl.Substring(0, i).Trim().ToLowerInvariant(), decl.Substring(i + 1).Trim()));
				}
				if (changed != null) changed();
			}
		}

		public string fontFamily { get { return Get("font-family"); } set { Set("font-family", value); } }
		public string fontSize { get { return Get("font-size"); } set { Set("font-size", value); } }
		public string fontWeight { get { return Get("font-weight"); } set { Set("font-weight", value); } }
		public string fontStyle { get { return Get("font-style"); } set { Set("font-style", value); } }
		public string textDecoration { get { return Get("text-decoration"); } set { Set("text-decoration", value); } }
		public string backgroundColor { get { return Get("background-color"); } set { Set("background-color", value); } }
		public string color { get { return Get("color"); } set { Set("color", value); } }
		public string width { get { return Get("width"); } set { Set("width", value); } }
		public string height { get { return Get("height"); } set { Set("height", value); } }
		public string display { get { return Get("display"); } set { Set("display", value); } }
		public string cursor { get { return Get("cursor"); } set { Set("cursor", value); } }
		public string padding { get { return Get("padding"); } set { Set("padding", value); } }
		public string paddingBottom { get { return Get("padding-bottom"); } set { Set("padding-bottom", value); } }
		public string borderBottom { get { return Get("border-bottom"); } set { Set("border-bottom", value); } }
		public string direction { get { return Get("direction"); } set { Set("direction", value); } }
		public string position { get { return Get("position"); } set { Set("position", value); } }
	}

	/// <summary>Every element of the stand-in's tree (one class for all tags).</summary>
	public class HTMLElementImpl : HTMLNode, DispHTMLBody, HTMLTableCell, HTMLTableRow, HTMLTable, HTMLButtonElement, IHTMLControlElement
	{
		internal static readonly string[] VoidTags = { "BR", "IMG", "META", "LINK", "INPUT", "HR", "COL", "BASE", "AREA", "PARAM" };

		internal readonly HTMLDocumentClass doc;
		internal readonly string tag;
		internal readonly List<KeyValuePair<string, string>> attrs = new List<KeyValuePair<string, string>>();
		internal readonly List<HTMLNode> children = new List<HTMLNode>();
		readonly HTMLStyleImpl _style = new HTMLStyleImpl();

		internal HTMLElementImpl(HTMLDocumentClass doc, string tag)
		{
			this.doc = doc;
			this.tag = tag.ToUpperInvariant();
			_style.changed = doc.Changed;
		}

		internal void Add(HTMLNode node, int index = -1)
		{
			var old = node as HTMLElementImpl;
			if (node.parent != null) node.parent.children.Remove(node);
			node.parent = this;
			if (index < 0 || index > children.Count) children.Add(node); else children.Insert(index, node);
			doc.Changed();
		}

		public string tagName { get { return tag; } }
		public string id { get { return Convert.ToString(getAttribute("id")); } set { setAttribute("id", value); } }
		public string title { get { return Convert.ToString(getAttribute("title")); } set { setAttribute("title", value); } }
		public IHTMLStyle style { get { return _style; } }
		public object ownerDocument { get { return doc; } }

		public void setAttribute(string name, object value, int lFlags = 1)
		{
			name = name.ToLowerInvariant();
			if (name == "style") { _style.cssText = Convert.ToString(value); return; }
			attrs.RemoveAll(a => a.Key == name);
			if (value != null) attrs.Add(new KeyValuePair<string, string>(name, Convert.ToString(value)));
			doc.Changed();
		}

		public object getAttribute(string name, int lFlags = 0)
		{
			name = name.ToLowerInvariant();
			if (name == "style") return _style.cssText;
			foreach (var a in attrs)
				if (a.Key == name) return a.Value;
			return null;
		}

		/// <summary>As a user's click: runs the onclick.</summary>
		public void click() { doc.Click(this); }

		public string innerText
		{
			get { var sb = new StringBuilder(); Text(sb); return sb.ToString(); }
			set { children.Clear(); Add(new HTMLTextNode { text = value ?? "" }); }
		}

		public string innerHTML
		{
			get { var sb = new StringBuilder(); foreach (var c in children) c.Write(sb); return sb.ToString(); }
			set { children.Clear(); HtmlParser.Parse(this, value ?? "", -1); doc.Changed(); }
		}

		public string outerHTML { get { var sb = new StringBuilder(); Write(sb); return sb.ToString(); } }

		public void insertAdjacentHTML(string where, string html)
		{
			switch (where.ToLowerInvariant())
			{
				case "afterbegin": HtmlParser.Parse(this, html, 0); break;
				case "beforeend": HtmlParser.Parse(this, html, -1); break;
				case "beforebegin": if (parent != null) HtmlParser.Parse(parent, html, parent.children.IndexOf(this)); break;
				case "afterend": if (parent != null) HtmlParser.Parse(parent, html, parent.children.IndexOf(this) + 1); break;
			}
			doc.Changed();
		}

		public IHTMLElement insertAdjacentElement(string where, IHTMLElement element)
		{
			var e = (HTMLElementImpl)element;
			switch (where.ToLowerInvariant())
			{
				case "afterbegin": Add(e, 0); break;
				case "beforeend": Add(e); break;
				case "beforebegin": if (parent != null) parent.Add(e, parent.children.IndexOf(this)); break;
				case "afterend": if (parent != null) parent.Add(e, parent.children.IndexOf(this) + 1); break;
			}
			return element;
		}

		public IHTMLDOMNode appendChild(IHTMLDOMNode newChild)
		{
			Add((HTMLNode)newChild);
			return newChild;
		}

		public IHTMLDOMNode removeNode(bool fDeep = false)
		{
			// fDeep is ignored, so the node always leaves with its whole subtree. In Internet
			// Explorer, removeNode(false) removes only the element and leaves its children where
			// it was.
			if (parent != null) { parent.children.Remove(this); parent = null; doc.Changed(); }
			return this;
		}

		public int scrollTop
		{
			get { return doc.view == null ? 0 : -doc.view.AutoScrollPosition.Y; }
			set { if (doc.view != null) doc.view.ScrollTo(value); }
		}

		public int scrollHeight { get { return doc.view == null ? 0 : doc.view.ContentHeight; } }
		public int clientHeight { get { return doc.view == null ? 0 : doc.view.ClientSize.Height; } }

		public bool disabled
		{
			get { return getAttribute("disabled") != null; }
			set { setAttribute("disabled", value ? "disabled" : null); }
		}

		public object onclick { get; set; }
		public object onfocus { get; set; }
		public object cellSpacing { get { return getAttribute("cellspacing"); } set { setAttribute("cellspacing", value); } }

		public object insertRow(int index = -1)
		{
			var row = new HTMLElementImpl(doc, "TR");
			Add(row, index);
			return row;
		}

		public object insertCell(int index = -1)
		{
			var cell = new HTMLElementImpl(doc, "TD");
			Add(cell, index);
			return cell;
		}

		/// <summary>
		/// Does nothing: no element takes the input focus, unlike Internet Explorer.
		/// </summary>
		public void focus() { }

		internal override void Text(StringBuilder sb)
		{
			if (tag == "BR") sb.Append("\r\n");
			foreach (var c in children) c.Text(sb);
		}

		internal override void Write(StringBuilder sb)
		{
			sb.Append('<').Append(tag);
			foreach (var a in attrs) sb.Append(' ').Append(a.Key).Append("=\"").Append(WebUtility.HtmlEncode(a.Value)).Append('"');
			if (_style.props.Count > 0) sb.Append(" style=\"").Append(WebUtility.HtmlEncode(_style.cssText)).Append('"');
			sb.Append('>');
			if (Array.IndexOf(VoidTags, tag) >= 0) return;
			if (tag == "SCRIPT" || tag == "STYLE")
				foreach (var c in children) c.Text(sb);
			else
				foreach (var c in children) c.Write(sb);
			sb.Append("</").Append(tag).Append('>');
		}

		internal IEnumerable<HTMLElementImpl> Descendants()
		{
			foreach (var c in children)
			{
				var e = c as HTMLElementImpl;
				if (e == null) continue;
				yield return e;
				foreach (var d in e.Descendants()) yield return d;
			}
		}
	}

	/// <summary>A tolerant HTML reader: tags, attributes, entities; unclosed tags close with their parent.</summary>
	static class HtmlParser
	{
		static readonly Regex Token = new Regex(@"<!--.*?-->|<(/?)([A-Za-z][A-Za-z0-9]*)((?:\s+[^\s=>/]+(?:\s*=\s*(?:""[^""]*""|'[^']*'|[^\s>]+))?)*)\s*/?>|<!.*?>", RegexOptions.Singleline);
		static readonly Regex Attr = new Regex(@"([^\s=>/]+)(?:\s*=\s*(?:""([^""]*)""|'([^']*)'|([^\s>]+)))?");

		/// <summary>Reads html into parent at index (-1: the end). In a whole document (parent is the root), html/head/body name the document's own.</summary>
		internal static void Parse(HTMLElementImpl parent, string html, int index)
		{
			var doc = parent.doc;
			var stack = new List<HTMLElementImpl> { parent };
			int pos = 0;
			Action<HTMLNode> add = node =>
			{
				var top = stack[stack.Count - 1];
				if (top == parent && index >= 0) { parent.Add(node, index); index++; }
				else top.Add(node);
			};
			while (pos < html.Length)
			{
				Match m = Token.Match(html, pos);
				int end = m.Success ? m.Index : html.Length;
				if (end > pos) add(new HTMLTextNode { text = WebUtility.HtmlDecode(html.Substring(pos, end - pos)) });
				if (!m.Success) break;
				pos = m.Index + m.Length;
				if (!m.Groups[2].Success) continue;
				string tag = m.Groups[2].Value.ToUpperInvariant();
				if (m.Groups[1].Value == "/")
				{
					int i = stack.FindLastIndex(e => e.tag == tag);
					if (i > 0) stack.RemoveRange(i, stack.Count - i);
					continue;
				}
				HTMLElementImpl el;
				if (parent == doc.root && (tag == "HTML" || tag == "HEAD" || tag == "BODY"))
				{
					el = tag == "HTML" ? doc.root : tag == "HEAD" ? doc.head : doc.bodyElement;
					stack.RemoveRange(1, stack.Count - 1);
					if (el != doc.root) stack.Add(el);
				}
				else
				{
					el = new HTMLElementImpl(doc, tag);
					if (stack.Count == 1 && parent == doc.root) stack.Add(doc.bodyElement);
					add(el);
				}
				foreach (Match a in Attr.Matches(m.Groups[3].Value))
				{
					string v = a.Groups[2].Success ? a.Groups[2].Value : a.Groups[3].Success ? a.Groups[3].Value : a.Groups[4].Success ? a.Groups[4].Value : "";
					el.setAttribute(a.Groups[1].Value, WebUtility.HtmlDecode(v));
				}
				if (tag == "SCRIPT" || tag == "STYLE")
				{
					int close = html.IndexOf("</" + tag, pos, StringComparison.OrdinalIgnoreCase);
					if (close < 0) close = html.Length;
					el.Add(new HTMLTextNode { text = html.Substring(pos, close - pos) });
					int gt = html.IndexOf('>', close);
					pos = gt < 0 ? html.Length : gt + 1;
					continue;
				}
				if (Array.IndexOf(HTMLElementImpl.VoidTags, tag) < 0 && !m.Value.EndsWith("/>") && el != doc.root && el != doc.head && el != doc.bodyElement)
					stack.Add(el);
			}
		}
	}

	class HTMLElementCollectionImpl : IHTMLElementCollection
	{
		internal List<HTMLElementImpl> items;
		public int length { get { return items.Count; } }
		public IEnumerator GetEnumerator() { return items.GetEnumerator(); }
	}

	class HTMLWindowImpl : HTMLWindow2, IHTMLLocation
	{
		internal HTMLDocumentClass doc;
		internal readonly List<string> scripts = new List<string>();
		public IHTMLLocation location { get { return this; } }
		/// <summary>
		/// Setting href only records the address, with no page loaded, where Internet Explorer
		/// navigates to it.
		/// </summary>
		public string href { get { return doc.url; } set { doc.url = value; } }
		/// <summary>
		/// Script does not run in the stand-in: its text is kept. The one call the client's templates
		/// define (fields.js: _set_property('name','value'), a row per name) is done as that script does.
		/// </summary>
		public object execScript(string code, string language = "JScript")
		{
			scripts.Add(code);
			Match m = SetProperty.Match(code);
			if (m.Success) doc.SetProperty(HTMLDocumentClass.StringArgs(m.Groups[1].Value));
			return null;
		}

		static readonly Regex SetProperty = new Regex(@"^_set_property\s*\((.*)\)\s*;?\s*$", RegexOptions.Singleline);
		public void focus() { }
	}

	/// <summary>The document: its tree, and the view that shows it in the hosting control.</summary>
	public class HTMLDocumentClass : HTMLDocument, IHTMLDocument2, IHTMLDocument3, IOleObject, IOleDocumentView, IPersistMoniker, IOleInPlaceActiveObject
	{
		internal HTMLElementImpl root, head, bodyElement;
		internal HTMLView view;
		internal string url = "about:blank";
		readonly HTMLWindowImpl window;
		IOleClientSite site;
		StringBuilder writing;

		public HTMLDocumentClass()
		{
			window = new HTMLWindowImpl { doc = this };
			Reset();
		}

		void Reset()
		{
			root = new HTMLElementImpl(this, "HTML");
			head = new HTMLElementImpl(this, "HEAD");
			bodyElement = new HTMLElementImpl(this, "BODY");
			root.Add(head);
			root.Add(bodyElement);
		}

		internal void Changed()
		{
			if (view != null) view.Relayout();
		}

		public IHTMLElement body { get { return bodyElement; } }
		public IHTMLElement documentElement { get { return root; } }
		/// <summary>
		/// Always the body, whatever was focused, where Internet Explorer gives the element that
		/// has the focus.
		/// </summary>
		public IHTMLElement activeElement { get { return bodyElement; } }
		public IHTMLWindow2 parentWindow { get { return window; } }
		/// <summary>
		/// Always "complete", even before anything is written or loaded, while Internet Explorer
		/// passes through loading states first.
		/// </summary>
		public string readyState { get { return "complete"; } }
		public IHTMLElement createElement(string eTag) { return new HTMLElementImpl(this, eTag); }

		public IHTMLElementCollection getElementsByTagName(string v)
		{
			// Matches the tag name exactly and searches only below the root. So "*" and "html"
			// give an empty list, where Internet Explorer gives every element or the root element.
			// The list is also a snapshot, where Internet Explorer's collection is live.
			return new HTMLElementCollectionImpl { items = root.Descendants().Where(e => e.tag == v.ToUpperInvariant()).ToList() };
		}

		public object open(string url, object name, object features, object replace)
		{
			// name, features and replace are ignored and no window opens; only the address is
			// kept, and a fresh buffer starts collecting written text.
			this.url = url;
			writing = new StringBuilder();
			return this;
		}

		public void write(params object[] psarray)
		{
			if (writing == null) open("about:blank", null, null, null);
			// Written text only collects here, and the tree changes only at close, whereas
			// Internet Explorer parses written content as it arrives.
			foreach (object o in psarray) writing.Append(o);
		}

		public void close()
		{
			string html = writing == null ? "" : writing.ToString();
			writing = null;
			Load(html);
		}

		void Load(string html)
		{
			Reset();
			HtmlParser.Parse(root, html, -1);
			Changed();
		}

		/// <summary>The hosting control's external object (window.external), from its site.</summary>
		internal object External
		{
			get { var h = site as IDocHostUIHandler; return h == null ? null : h.GetExternal(); }
		}

		static readonly Regex ExternalCall = new Regex(@"window\.external\.Target\.(\w+)\s*\(([^)]*)\)");
		static readonly Regex StringArg = new Regex(@"'((?:[^'\\]|\\.)*)'|""((?:[^""\\]|\\.)*)""");

		/// <summary>A click on an element: its onclick delegate or dispatch object, or its window.external.Target call.</summary>
		internal void Click(HTMLElementImpl el)
		{
			// disabled is not checked, so click() on a disabled element still runs its handler,
			// where Internet Explorer fires no click on a disabled button.
			object handler = el.onclick;
			if (handler is Delegate) { ((Delegate)handler).DynamicInvoke(); return; }
			if (handler != null)
			{
				foreach (MethodInfo mi in handler.GetType().GetMethods())
				{
					var id = (DispIdAttribute)Attribute.GetCustomAttribute(mi, typeof(DispIdAttribute));
					if (id != null && id.Value == 0 && mi.GetParameters().Length == 0) { mi.Invoke(handler, null); return; }
				}
				return;
			}
			string script = Convert.ToString(el.getAttribute("onclick"));
			Match m = ExternalCall.Match(script ?? "");
			object ext = External;
			if (!m.Success || ext == null) return;
			object target = ext.GetType().GetProperty("Target").GetValue(ext, null);
			if (target == null) return;
			object[] args = StringArgs(m.Groups[2].Value);
			MethodInfo method = target.GetType().GetMethod(m.Groups[1].Value, args.Select(a => typeof(string)).ToArray());
			if (method != null) method.Invoke(target, args);
		}

		internal static string[] StringArgs(string list)
		{
			return StringArg.Matches(list).Cast<Match>().Select(a => Regex.Unescape(a.Groups[1].Success ? a.Groups[1].Value : a.Groups[2].Value)).ToArray();
		}

		/// <summary>fields.js's _set_property: the element of that id, else a new row (name, value) of the table "fields"; HTML for names ending in HTML.</summary>
		internal void SetProperty(string[] args)
		{
			if (args.Length != 2) return;
			HTMLElementImpl cell = root.Descendants().FirstOrDefault(e => e.id == args[0]);
			HTMLElementImpl table = root.Descendants().FirstOrDefault(e => e.id == "fields");
			if (cell == null && table == null) return;
			if (cell == null)
			{
				var row = (HTMLElementImpl)table.insertRow();
				((HTMLElementImpl)row.insertCell()).innerText = args[0];
				cell = (HTMLElementImpl)row.insertCell();
				cell.id = args[0];
			}
			if (args[0].EndsWith("HTML")) cell.innerHTML = args[1]; else cell.innerText = args[1];
		}

		internal static bool Clickable(HTMLElementImpl el)
		{
			if (el.onclick != null) return true;
			string s = Convert.ToString(el.getAttribute("onclick"));
			return s != null && ExternalCall.IsMatch(s);
		}

		// The OLE side: the hosting control's site gives its window, where the view is shown.
		void IOleObject.SetClientSite(IOleClientSite pClientSite) { site = pClientSite; }

		void IOleDocumentView.Show(int fShow)
		{
			var w = site as IOleWindow;
			if (fShow == 0 || w == null || view != null) return;
			Control host = Control.FromHandle(new IntPtr(w.GetWindow()));
			if (host == null) return;
			view = new HTMLView(this) { Dock = DockStyle.Fill, Font = host.Font, BackColor = host.BackColor, ForeColor = host.ForeColor };
			host.Controls.Add(view);
			view.Relayout();
		}

		void IOleDocumentView.SetInPlaceSite(IOleInPlaceSite pIPSite) { }
		/// <summary>
		/// The rectangle is ignored, and the view fills the host control instead of taking the size
		/// the container gives.
		/// </summary>
		void IOleDocumentView.SetRect(ref RECT prcView) { }
		void IOleDocumentView.UIActivate(int fUIActivate) { }
		int IOleInPlaceActiveObject.TranslateAccelerator(ref MSG lpmsg) { return 1; }

		/// <summary>Loads a local file named by the moniker.</summary>
		void IPersistMoniker.Load(bool fFullyAvailable, IMoniker pimkName, object pibc, int grfMode)
		{
			string name;
			pimkName.GetDisplayName(null, null, out name);
			url = name;
			// Only local files are read: any other address, or a file that does not exist, gives
			// an empty document, where Internet Explorer downloads the address.
			string path = name.StartsWith("file:", StringComparison.OrdinalIgnoreCase) ? new Uri(name).LocalPath : name;
			Load(File.Exists(path) ? File.ReadAllText(path) : "");
		}
	}

	/// <summary>Shows a document's text: lines of words, framed buttons, clickable elements.</summary>
	class HTMLView : ScrollableControl
	{
		class Run { public string Text; public Font Font; public Color Color; public Rectangle Bounds; public HTMLElementImpl Click; public bool Frame; }

		readonly HTMLDocumentClass doc;
		readonly List<Run> runs = new List<Run>();
		bool dirty = true;
		internal int ContentHeight;
		int x, y, lineHeight;
		Font bold;

		internal HTMLView(HTMLDocumentClass doc)
		{
			this.doc = doc;
			AutoScroll = true;
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
		}

		internal void Relayout() { dirty = true; Invalidate(); }

		internal void ScrollTo(int top)
		{
			Layout2();
			AutoScrollPosition = new Point(0, Math.Max(0, top));
		}

		protected override void OnResize(EventArgs e) { base.OnResize(e); dirty = true; }

		void NewLine()
		{
			if (x == 4) return;
			x = 4; y += lineHeight;
		}

		void AddWord(string word, Font font, Color color, HTMLElementImpl click, bool frame)
		{
			Size size = TextRenderer.MeasureText(word, font, Size.Empty, TextFormatFlags.NoPadding);
			if (frame) size.Width += 8;
			if (x > 4 && x + size.Width > ClientSize.Width - 4) NewLine();
			runs.Add(new Run { Text = word, Font = font, Color = color, Bounds = new Rectangle(x, y, size.Width, size.Height), Click = click, Frame = frame });
			x += size.Width + TextRenderer.MeasureText(" ", font, Size.Empty, TextFormatFlags.NoPadding).Width;
		}

		static readonly string[] Skip = { "HEAD", "SCRIPT", "STYLE", "TITLE", "META", "LINK", "BASE", "COLGROUP", "COL" };
		static readonly string[] Blocks = { "DIV", "P", "TR", "TABLE", "UL", "OL", "LI", "H1", "H2", "H3", "H4", "H5", "H6", "CENTER", "FORM", "HR", "PRE", "BLOCKQUOTE", "DL", "DT", "DD" };

		void Walk(HTMLNode node, Font font, HTMLElementImpl click)
		{
			var text = node as HTMLTextNode;
			if (text != null)
			{
				foreach (string word in text.text.Split(new[] { ' ', '\t', '\r', '\n', '\u00a0' }, StringSplitOptions.RemoveEmptyEntries))
					AddWord(word, font, click != null ? Color.Blue : ForeColor, click, false);
				return;
			}
			var el = (HTMLElementImpl)node;
			// Of all style properties only display:none changes what is shown. Colours, fonts,
			// sizes and other CSS set on elements have no effect here, unlike Internet Explorer.
			if (Array.IndexOf(Skip, el.tag) >= 0 || ((HTMLStyleImpl)el.style).Get("display") == "none") return;
			if (el.tag == "BR") { NewLine(); if (x == 4) y += 0; return; }
			bool block = Array.IndexOf(Blocks, el.tag) >= 0;
			if (block) NewLine();
			if ((el.tag == "TD" || el.tag == "TH") && x > 4) x += 12;
			if (el.tag == "B" || el.tag == "STRONG" || el.tag == "TH" || el.tag.StartsWith("H") && el.tag.Length == 2) font = bold;
			if (el.tag == "IMG")
			{
				string alt = Convert.ToString(el.getAttribute("alt"));
				if (!string.IsNullOrEmpty(alt)) AddWord(alt, font, ForeColor, click, false);
				return;
			}
			if (el.tag == "BUTTON" || el.tag == "INPUT" && "button submit".Contains(Convert.ToString(el.getAttribute("type")) ?? "-"))
			{
				string label = el.tag == "INPUT" ? Convert.ToString(el.getAttribute("value")) : el.innerText.Trim();
				bool enabled = !el.disabled && HTMLDocumentClass.Clickable(el);
				AddWord(label.Length == 0 ? "..." : label, font, enabled ? ForeColor : SystemColors.GrayText, enabled ? el : null, true);
				return;
			}
			if (click == null && HTMLDocumentClass.Clickable(el)) click = el;
			foreach (var c in el.children.ToArray()) Walk(c, font, click);
			if (block) NewLine();
		}

		void Layout2()
		{
			if (!dirty) return;
			dirty = false;
			runs.Clear();
			if (bold == null || bold.FontFamily != Font.FontFamily) bold = new Font(Font, FontStyle.Bold);
			lineHeight = Font.Height + 6;
			x = 4; y = 4;
			Walk(doc.bodyElement, Font, null);
			ContentHeight = y + lineHeight;
			AutoScrollMinSize = new Size(0, ContentHeight);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Layout2();
			e.Graphics.Clear(BackColor);
			foreach (Run r in runs)
			{
				Rectangle b = r.Bounds;
				b.Offset(AutoScrollPosition);
				if (b.Bottom < 0 || b.Top > ClientSize.Height) continue;
				if (r.Frame)
				{
					e.Graphics.FillRectangle(SystemBrushes.Control, b.X, b.Y - 2, b.Width, b.Height + 4);
					e.Graphics.DrawRectangle(SystemPens.ControlDark, b.X, b.Y - 2, b.Width - 1, b.Height + 3);
					b.X += 4;
				}
				TextRenderer.DrawText(e.Graphics, r.Text, r.Font, b.Location, r.Color, TextFormatFlags.NoPadding);
			}
		}

		protected override void OnMouseClick(MouseEventArgs e)
		{
			base.OnMouseClick(e);
			Layout2();
			Point p = new Point(e.X - AutoScrollPosition.X, e.Y - AutoScrollPosition.Y);
			foreach (Run r in runs)
			{
				Rectangle b = r.Bounds;
				b.Inflate(0, 2);
				if (r.Click != null && b.Contains(p)) { doc.Click(r.Click); return; }
			}
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			Point p = new Point(e.X - AutoScrollPosition.X, e.Y - AutoScrollPosition.Y);
			Cursor = runs.Any(r => r.Click != null && r.Bounds.Contains(p)) ? Cursors.Hand : Cursors.Default;
		}
	}
}
