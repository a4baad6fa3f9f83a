// SydeLio.olelib: the OLE declarations that HtmlControl and its client site (029_SydeLio/src) use,
// with the members they call or implement. Own code. On Windows they are the COM interfaces of the
// web browser document; under Mono there is no COM, and the mshtml stand-in (stubs/mshtml)
// implements the document side as managed code.
using System;
using System.Runtime.InteropServices;

namespace SydeLio.olelib
{
	/// <summary>
	/// Sequential layout keeps the fields in their declared order, so the four edges marshal the
	/// way the Win32 RECT does.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct RECT { public int Left, Top, Right, Bottom; }

	[StructLayout(LayoutKind.Sequential)]
	public struct POINT { public int x, y; }

	[StructLayout(LayoutKind.Sequential)]
	public struct POINTF { public float x, y; }

	/// <summary>
	/// The fields follow the Win32 message order, with the point last.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct MSG { public int hwnd, message, wParam, lParam, time; public POINT pt; }

	[StructLayout(LayoutKind.Sequential)]
	public struct UUID
	{
		public int Data1; public short Data2, Data3;
		/// <summary>
		/// Marshalled inline as exactly eight bytes, not as a pointer to an array.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)] public byte[] Data4;
		/// <summary>
		/// A default UUID has a null Data4; it is given an eight-byte array because the Guid
		/// constructor rejects any other length.
		/// </summary>
		public static explicit operator Guid(UUID u) { return new Guid(u.Data1, u.Data2, u.Data3, u.Data4 ?? new byte[8]); }
	}

	[StructLayout(LayoutKind.Sequential)]
	public struct OLEINPLACEFRAMEINFO { public int cb, fMDIApp, hwndFrame, haccel, cAccelEntries; }

	/// <summary>
	/// Six widths are held inline, one per menu group.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct OLEMENUGROUPWIDTHS { [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)] public int[] width; }

	/// <summary>
	/// Flags lets the values combine: FLAT_SCROLLBAR with THEME gives 0x80 | 0x40000 = 0x40080.
	/// </summary>
	[Flags]
	public enum DOCHOSTUIFLAG { DOCHOSTUIFLAG_FLAT_SCROLLBAR = 0x80, DOCHOSTUIFLAG_THEME = 0x40000 }

	public enum DOCHOSTUIDBLCLK { DOCHOSTUIDBLCLK_DEFAULT = 0, DOCHOSTUIDBLCLK_SHOWPROPERTIES = 1, DOCHOSTUIDBLCLK_SHOWCODE = 2 }

	[StructLayout(LayoutKind.Sequential)]
	public struct DOCHOSTUIINFO
	{
		public int cbSize; public DOCHOSTUIFLAG dwFlags; public DOCHOSTUIDBLCLK dwDoubleClick;
		/// <summary>
		/// Kept as raw pointers, so the marshaller copies no text through them.
		/// </summary>
		public IntPtr pchHostCss, pchHostNS;
	}

	/// <summary>
	/// These enums declare only the values the code names; any other value still passes through as
	/// a plain number.
	/// </summary>
	public enum ContextMenuTarget { CONTEXT_MENU_DEFAULT = 0 }
	public enum XFORMCOORDS { XFORMCOORDS_POSITION = 1 }
	public enum KEYMODIFIERS { KEYMOD_SHIFT = 1, KEYMOD_CONTROL = 2, KEYMOD_ALT = 4 }
	public enum OLEGETMONIKER { OLEGETMONIKER_ONLYIFTHERE = 1 }
	public enum OLEWHICHMK { OLEWHICHMK_CONTAINER = 1 }

	/// <summary>
	/// With InterfaceIsIUnknown, the order of the members sets the vtable slot a COM caller
	/// reaches, so the members of these interfaces must not be reordered. The Guid is the interface
	/// id that the COM side asks for.
	/// </summary>
	[ComVisible(true), Guid("0000000F-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IMoniker
	{
		void GetDisplayName(object pbc, IMoniker pmkToLeft, out string ppszDisplayName);
	}

	/// <summary>
	/// Declares no methods: it serves only as a parameter or return type of the interfaces below.
	/// </summary>
	[ComVisible(true), Guid("0000011B-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IOleContainer { }

	[ComVisible(true), Guid("B722BCCB-4E68-101B-A2BC-00AA00404770"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IOleCommandTarget { }

	[ComVisible(true), Guid("00000122-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IDropTarget { }

	[ComVisible(true), Guid("0000010E-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IDataObject { }

	/// <summary>
	/// Without PreserveSig, a failing HRESULT from these methods becomes an exception, and a return
	/// type such as GetMoniker's stands for the final out parameter.
	/// </summary>
	[ComVisible(true), Guid("00000118-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IOleClientSite
	{
		void SaveObject();
		IMoniker GetMoniker(OLEGETMONIKER dwAssign, OLEWHICHMK dwWhichMoniker);
		IOleContainer GetContainer();
		void ShowObject();
		void OnShowWindow(int fShow);
		void RequestNewObjectLayout();
	}

	[ComVisible(true), Guid("00000112-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IOleObject
	{
		void SetClientSite(IOleClientSite pClientSite);
	}

	[ComVisible(true), Guid("00000114-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IOleWindow
	{
		/// <summary>
		/// The window handle comes back as the return value, held in an int.
		/// </summary>
		int GetWindow();
		void ContextSensitiveHelp(int fEnterMode);
	}

	[ComVisible(true), Guid("00000117-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IOleInPlaceActiveObject
	{
		int TranslateAccelerator(ref MSG lpmsg);
	}

	[ComVisible(true), Guid("00000115-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IOleInPlaceUIWindow : IOleWindow
	{
		int GetBorder(ref RECT lprectBorder);
		int RequestBorderSpace(ref RECT pborderwidths);
		int SetBorderSpace(ref RECT pborderwidths);
		int SetActiveObject(IOleInPlaceActiveObject pActiveObject, int pszObjName);
	}

	[ComVisible(true), Guid("00000116-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IOleInPlaceFrame : IOleInPlaceUIWindow
	{
		int InsertMenus(int hmenuShared, ref OLEMENUGROUPWIDTHS lpMenuWidths);
		int SetMenu(int hmenuShared, int holemenu, int hwndActiveObject);
		int RemoveMenus(int hmenuShared);
		int SetStatusText(int pszStatusText);
		int EnableModeless(int fEnable);
		int TranslateAccelerator(ref MSG lpmsg, short wID);
	}

	[ComVisible(true), Guid("00000119-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IOleInPlaceSite : IOleWindow
	{
		void CanInPlaceActivate();
		void OnInPlaceActivate();
		void OnUIActivate();
		/// <summary>
		/// The object fills each ref argument: the frame and the document window come back as
		/// interfaces, and the two rectangles and the frame info come back as structs.
		/// </summary>
		void GetWindowContext(ref IOleInPlaceFrame ppFrame, ref IOleInPlaceUIWindow ppDoc, ref RECT lprcPosRect, ref RECT lprcClipRect, ref OLEINPLACEFRAMEINFO lpFrameInfo);
		void Scroll(int scrollX, int scrollY);
		void OnUIDeactivate(int fUndoable);
		void OnInPlaceDeactivate();
		void DiscardUndoState();
		void DeactivateAndUndo();
		void OnPosRectChange(ref RECT lprcPosRect);
	}

	[ComVisible(true), Guid("B722BCC6-4E68-101B-A2BC-00AA00404770"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IOleDocumentView
	{
		void SetInPlaceSite(IOleInPlaceSite pIPSite);
		void SetRect(ref RECT prcView);
		void Show(int fShow);
		void UIActivate(int fUIActivate);
	}

	[ComVisible(true), Guid("B722BCC7-4E68-101B-A2BC-00AA00404770"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IOleDocumentSite
	{
		void ActivateMe(IOleDocumentView pViewToActivate);
	}

	[ComVisible(true), Guid("B196B289-BAB4-101A-B69C-00AA00341D07"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IOleControlSite
	{
		void OnControlInfoChanged();
		void LockInPlaceActive(int fLock);
		object GetExtendedControl();
		void TransformCoords(ref POINT pPtlHimetric, ref POINTF pPtfContainer, XFORMCOORDS dwFlags);
		void TranslateAccelerator(ref MSG pMsg, KEYMODIFIERS grfModifiers);
		void OnFocus(int fGotFocus);
		void ShowPropertyFrame();
	}

	[ComVisible(true), Guid("79EAC9C9-BAF9-11CE-8C82-00AA004BA90B"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IPersistMoniker
	{
		/// <summary>
		/// Loads a document from a moniker such as OleHelper.CreateURLMoniker makes; grfMode is
		/// passed as a plain int.
		/// </summary>
		void Load(bool fFullyAvailable, IMoniker pimkName, object pibc, int grfMode);
	}

	[ComVisible(true), Guid("BD3F23C0-D43E-11CF-893B-00AA00BDCE1A"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IDocHostUIHandler
	{
		/// <summary>
		/// The element under the pointer arrives as an untyped interface pointer, marshalled as
		/// object.
		/// </summary>
		void ShowContextMenu(ContextMenuTarget dwContext, ref POINT pPOINT, IOleCommandTarget pCommandTarget, [MarshalAs(UnmanagedType.Interface)] object HTMLTagElement);
		/// <summary>
		/// The handler fills the DOCHOSTUIINFO passed by ref, so its flags and double-click mode
		/// reach the document.
		/// </summary>
		void GetHostInfo(ref DOCHOSTUIINFO pInfo);
		void ShowUI(int dwID, IOleInPlaceActiveObject pActiveObject, IOleCommandTarget pCommandTarget, IOleInPlaceFrame pFrame, IOleInPlaceUIWindow pDoc);
		void HideUI();
		void UpdateUI();
		void EnableModeless(int fEnable);
		void OnDocWindowActivate(int fActivate);
		void OnFrameWindowActivate(int fActivate);
		void ResizeBorder(ref RECT prcBorder, IOleInPlaceUIWindow pUIWindow, int fRameWindow);
		/// <summary>
		/// The command group comes as a UUID passed by ref; the explicit operator above converts it
		/// to a Guid.
		/// </summary>
		void TranslateAccelerator(ref MSG lpmsg, ref UUID pguidCmdGroup, int nCmdID);
		void GetOptionKeyPath(ref int pOLESTRchKey, int dw);
		IDropTarget GetDropTarget(IDropTarget pDropTarget);
		object GetExternal();
		/// <summary>
		/// Returns the URL to use in place of pchURLIn.
		/// </summary>
		string TranslateUrl(int dwTranslate, string pchURLIn);
		IDataObject FilterDataObject(IDataObject pDO);
	}

	[ComVisible(true), Guid("C4D244B0-D43E-11CF-893B-00AA00BDCE1A"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IDocHostShowUI
	{
		/// <summary>
		/// Both text arguments are marshalled as BSTRs, while hwnd and the help file argument
		/// arrive as plain ints.
		/// </summary>
		int ShowMessage(int hwnd, [MarshalAs(UnmanagedType.BStr)] string lpszText, [MarshalAs(UnmanagedType.BStr)] string lpszCaption, int dwType, int lpszHelpFile, int dwHelpContext);
		void ShowHelp(int hwnd, int pszHelpFile, int uCommand, int dwData, int x, int y, object pDispatchObjectHit);
	}

	[ComVisible(true), Guid("3050F842-98B5-11CF-BB82-00AA00BDCE0B"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IHostBehaviorInit
	{
		void PopulateNamespaceTable();
	}

	/// <summary>
	/// Monikers for LoadDocument. Without urlmon (Mono) the moniker is a managed one that only
	/// names its address.
	/// </summary>
	public static class OleHelper
	{
		/// <summary>
		/// Keeps only the address; GetDisplayName hands it back and ignores the bind context and
		/// the left moniker.
		/// </summary>
		class UrlMoniker : IMoniker
		{
			public string Url;
			public void GetDisplayName(object pbc, IMoniker pmkToLeft, out string ppszDisplayName) { ppszDisplayName = Url; }
		}

		/// <summary>
		/// Each call makes a new moniker; a null url gives a moniker whose display name is null.
		/// </summary>
		public static IMoniker CreateURLMoniker(string url)
		{
			return new UrlMoniker { Url = url };
		}
	}
}
