/*
 * Implements the host side of MSHTML embedding. One object serves as client site, document site,
 * in-place site and frame, UI handler, control site and service provider for the document owned by
 * HtmlControl. The document calls back into it for the window handle, position rectangles, host
 * flags, window.external, context menus and focus notifications. Many of the remaining callbacks
 * return success and do nothing. Unsupported ones throw COMException so the document receives a
 * failure result. Position rectangles come from GetCtrlRect, so the view tracks the control's
 * client area.
 */
using System;
using System.Resources;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Drawing;
using mshtml;
using SydeLio.olelib;
using System.Reflection.Emit;
using System.Reflection;
using System.Diagnostics;
using System.Collections;


#pragma warning disable CA1416 // Проверка совместимости платформы

namespace SydeLio
{
	public partial class HtmlControl
	{
		#region class OleClientSiteImpl
		[ClassInterface(ClassInterfaceType.AutoDual)]
		class OleClientSiteImpl : 
			IOleClientSite, IOleControlSite, IOleDocumentSite, 
			IOleInPlaceSite, IOleWindow, IOleInPlaceFrame, 
			IOleInPlaceUIWindow, IDocHostUIHandler, 
			IDocHostShowUI, IHostBehaviorInit, 
			IElementBehaviorFactory
		{
			const long DLCTL_DLIMAGES	= 0x00000010;
			const long DLCTL_VIDEOS		= 0x00000020;
			const long DLCTL_BGSOUNDS	= 0x00000040;
			const long DLCTL_NO_SCRIPTS	= 0x00000080;
			const long DLCTL_NO_JAVA	= 0x00000100;
			const long DLCTL_NO_RUNACTIVEXCTLS	= 0x00000200;
			const long DLCTL_NO_DLACTIVEXCTLS	= 0x00000400;
			const long DLCTL_DOWNLOADONLY	= 0x00000800;
			const long DLCTL_NO_FRAMEDOWNLOAD	= 0x00001000;
			const long DLCTL_RESYNCHRONIZE		= 0x00002000;
			const long DLCTL_PRAGMA_NO_CACHE	= 0x00004000;
			const long DLCTL_FORCEOFFLINE	= 0x10000000;
			const long DLCTL_NO_CLIENTPULL	= 0x20000000;
			const long DLCTL_SILENT			= 0x40000000;
			const long DLCTL_OFFLINEIFNOTCONNECTED	= unchecked((long)0x80000000);
			const long DLCTL_OFFLINE				= unchecked((long)0x80000000);

			/// <summary>
			/// Owning control; the site reads its handle, client rectangle, menus,
			/// EnableContextMenu setting and External object.
			/// </summary>
			HtmlControl _ctrl;
			IOleInPlaceActiveObject m_pActiveObject;
			
			private static void MsgStackTraceChecked()
			{
			}

			private static void MsgStackTrace()
			{
			}

			public OleClientSiteImpl(HtmlControl ctrl)
			{
				// Every window and rectangle callback needs the control, so a null control is
				// rejected here.
				if (ctrl == null)
					throw new ArgumentNullException("ctrl");
				_ctrl = ctrl;
			}

			public RECT GetCtrlRect()
			{
				// ClientRectangle always starts at 0,0, so a 300×200 client area yields Left 0,
				// Top 0, Right 300, Bottom 200.
				System.Drawing.Rectangle rect = _ctrl.ClientRectangle;
				return new RECT() {
					Top = rect.Top,
					Left = rect.Left,
					Right = rect.Right,
					Bottom = rect.Bottom
				};
			}


			//--------------------- IOleClientSite
			[DebuggerNonUserCode()]
			public IOleContainer GetContainer()
			{
				MsgStackTraceChecked();
				// Throwing tells the document that no container object is available.
				throw new COMException("no IOleContainer", unchecked((int)0x80004002));
			}

			public void ShowObject()
			{
				MsgStackTrace();
				// Interop turns this NotImplementedException into a failure result for the
				// document; the neighbouring client-site members do the same.
				throw new NotImplementedException();
			}
			
			public void RequestNewObjectLayout()
			{
				MsgStackTrace();
				throw new NotImplementedException();
			}
			
			public void SaveObject()
			{
				MsgStackTrace();
				throw new NotImplementedException();
			}
			
			public void OnShowWindow(int fShow)
			{
				MsgStackTrace();
				throw new NotImplementedException();
			}

			public IMoniker GetMoniker(OLEGETMONIKER dwAssign, OLEWHICHMK dwWhichMoniker)
			{
				MsgStackTrace();
				throw new NotImplementedException();
			}

			//--------------------- IOleDocumentSite
			public void ActivateMe(IOleDocumentView pViewToActivate)
			{
				MsgStackTraceChecked();
				// The site makes itself the view's in-place site, sizes the view to the client
				// area and shows it.
				pViewToActivate.SetInPlaceSite(this);
				RECT rect = GetCtrlRect();
				pViewToActivate.SetRect(ref rect);
				pViewToActivate.Show(-1);
			}
			
			//--------------------- IOleInPlaceSite
			public void OnPosRectChange(ref RECT lprcPosRect)
			{
				MsgStackTrace();
				// Any position the document proposes is replaced with the control's client
				// rectangle.
				lprcPosRect = GetCtrlRect();
			}
			
			public void CanInPlaceActivate()
			{
				MsgStackTraceChecked();
			}
			
			public void Scroll(int scrollX, int scrollY)
			{
				MsgStackTrace();
			}

			//--------------------- IOleWindow
			public int GetWindow()
			{
				MsgStackTraceChecked();
				// The document's in-place window is parented to this handle.
				return _ctrl.Handle.ToInt32();
			}

			public void GetWindowContext(
				ref IOleInPlaceFrame ppFrame, 
				ref IOleInPlaceUIWindow ppDoc, 
				ref RECT lprcPosRect, 
				ref RECT lprcClipRect, 
				ref OLEINPLACEFRAMEINFO lpFrameInfo)
			{
				MsgStackTraceChecked();
				// This object acts as both frame and document UI window, so the frame and
				// UI-window callbacks all land here. Clip and position rectangles are equal, and
				// no accelerator table is supplied.
				ppFrame = this;
				ppDoc = this;
				lprcPosRect = GetCtrlRect();
				lprcClipRect = lprcPosRect;
				lpFrameInfo = new OLEINPLACEFRAMEINFO();
				lpFrameInfo.cb = Marshal.SizeOf(lpFrameInfo);
				lpFrameInfo.fMDIApp = 0;
				lpFrameInfo.hwndFrame = _ctrl.Handle.ToInt32();
				lpFrameInfo.haccel = 0;
				lpFrameInfo.cAccelEntries = 0;
			}

			public void ContextSensitiveHelp(int fEnterMode)
			{
				MsgStackTrace();
			}
			
			public void DeactivateAndUndo()
			{
				MsgStackTrace();
			}
			
			public void DiscardUndoState()
			{
				MsgStackTrace();
			}
			
			public void OnInPlaceActivate()
			{
				MsgStackTraceChecked();
			}
			
			public void OnInPlaceDeactivate()
			{
				MsgStackTrace();
			}
			
			public void OnUIActivate()
			{
				MsgStackTraceChecked();
			}
			
			public void OnUIDeactivate(int fUndoable)
			{
				MsgStackTrace();
			}
			
			public int RequestBorderSpace(ref RECT pborderwidths)
			{
				MsgStackTrace();
				pborderwidths = new RECT();
				return 0;
			}
			
			public int SetActiveObject(IOleInPlaceActiveObject pActiveObject, int pszObjName)
			{
				
				m_pActiveObject = pActiveObject;
				MsgStackTraceChecked();
				return 0;
			}

			//--------------------- IOleInPlaceFrame
			public int GetBorder(ref RECT lprectBorder)
			{
				MsgStackTrace();
				lprectBorder = new RECT();
				return 0;
			}
			
			public int SetBorderSpace(ref RECT pborderwidths)
			{
				MsgStackTraceChecked();
				return 0;
			}

			int IOleInPlaceFrame.EnableModeless(int fEnable)
			{
				MsgStackTraceChecked();
				return 0;
			}

			public int InsertMenus(int hmenuShared, ref OLEMENUGROUPWIDTHS lpMenuWidths)
			{
				MsgStackTrace();
				return 0;
			}

			public int TranslateAccelerator(ref MSG lpmsg, short wID)
			{
				MsgStackTrace();
				return 0;
			}
			
			public int SetMenu(int hmenuShared, int holemenu, int hwndActiveObject)
			{
				MsgStackTrace();
				return 0;
			}

			public int RemoveMenus(int hmenuShared)
			{
				MsgStackTrace();
				return 0;
			}
			
			public int SetStatusText(int pszStatusText)
			{
				// Status text from the document is accepted and discarded.
				return 0;
			}

			//--------------------- IDocHostUIHandler
			public void ShowContextMenu(ContextMenuTarget dwContext, ref POINT pPOINT, IOleCommandTarget pCommandTarget, [MarshalAs(UnmanagedType.Interface)] object HTMLTagElement)
			{
				MsgStackTraceChecked();
				// For an input element this throws at once, so no host menu appears over it.
				// Otherwise the control's ContextMenuStrip and ContextMenu, if set, are both shown
				// at the screen point converted to client coordinates. When EnableContextMenu is
				// true, the final throw reports failure, so the document does not get a success
				// result for the menu.
				if (HTMLTagElement is IHTMLInputElement)
				{
					throw new COMException("not implemented", -1);
				}
				
				if (_ctrl.ContextMenuStrip != null)
				{
					Point p1 = new Point(pPOINT.x, pPOINT.y);
					p1 = _ctrl.PointToClient(p1);
					_ctrl.ContextMenuStrip.Show(_ctrl, p1);
				}
				
				if (_ctrl.ContextMenu != null)
				{
					Point p = new Point(pPOINT.x, pPOINT.y);
					p = _ctrl.PointToClient(p);
					_ctrl.ContextMenu.Show(_ctrl, p);
				}
				
				if (_ctrl.EnableContextMenu == true)
					throw new COMException("not implemented", -1);
			}

			public void GetHostInfo(ref DOCHOSTUIINFO pInfo)
			{
				// cbSize must equal the marshalled structure size for the document to read the
				// rest.
				pInfo.cbSize = Marshal.SizeOf(typeof(DOCHOSTUIINFO));
				pInfo.dwDoubleClick = DOCHOSTUIDBLCLK.DOCHOSTUIDBLCLK_SHOWPROPERTIES;
				pInfo.dwFlags = (DOCHOSTUIFLAG)(DOCHOSTUIFLAG.DOCHOSTUIFLAG_THEME | DOCHOSTUIFLAG.DOCHOSTUIFLAG_FLAT_SCROLLBAR);
			}

			public void ShowUI(int dwID, IOleInPlaceActiveObject pActiveObject, IOleCommandTarget pCommandTarget, IOleInPlaceFrame pFrame, IOleInPlaceUIWindow pDoc)
			{
			}

			public void HideUI()
			{
				MsgStackTrace();
			}

			public void UpdateUI()
			{
			}

			public void EnableModeless(int fEnable)
			{
				MsgStackTraceChecked();
			}

			public void OnDocWindowActivate(int fActivate)
			{
				MsgStackTrace();
			}

			public void OnFrameWindowActivate(int fActivate)
			{
				MsgStackTrace();
			}

			public void ResizeBorder(ref RECT prcBorder, IOleInPlaceUIWindow pUIWindow, int fRameWindow)
			{
				MsgStackTrace();
			}
			
			[DebuggerNonUserCode()]
			public void TranslateAccelerator(ref MSG lpmsg, ref UUID pguidCmdGroup, int nCmdID)
			{
				// This reports failure for every key, so the host claims no accelerators here.
				// Host-side key filtering happens in HtmlControl.PreProcessMessage.
				throw new COMException("not implemented", unchecked((int)0x80004001));
			}
			

			public void GetOptionKeyPath(ref int pOLESTRchKey, int dw)
			{
				MsgStackTraceChecked();
			}

			public SydeLio.olelib.IDropTarget GetDropTarget(SydeLio.olelib.IDropTarget pDropTarget)
			{
				// Returning the document's own drop target leaves its drag-and-drop behaviour
				// unchanged.
				return pDropTarget;
			}

			public object GetExternal()
			{
				MsgStackTraceChecked();
				// Script's window.external resolves to this External object.
				return _ctrl._ext;
			}

			public string TranslateUrl(int dwTranslate, string pchURLIn)
			{
				MsgStackTraceChecked();
				// URLs pass through untranslated.
				return pchURLIn;
			}

			public SydeLio.olelib.IDataObject FilterDataObject(SydeLio.olelib.IDataObject pDO)
			{
				return pDO;
			}

			public int ShowMessage(int hwnd, [MarshalAs(UnmanagedType.BStr)] string lpszText, [MarshalAs(UnmanagedType.BStr)] string lpszCaption, int dwType, int lpszHelpFile, int dwHelpContext)
			{
				MsgStackTraceChecked();
				// Message box and help requests throw, so the host displays nothing itself.
				throw new COMException("not implemented", unchecked((int)0x80004001));
			}

			public void ShowHelp(int hwnd, int pszHelpFile, int uCommand, int dwData, int x, int y, object pDispatchObjectHit)
			{
				MsgStackTraceChecked();
				throw new COMException("not implemented", unchecked((int)0x80004001));
			}

			public void OnControlInfoChanged()
			{
				MsgStackTrace();
			}

			public void LockInPlaceActive(int fLock)
			{
				MsgStackTrace();
			}

			public object GetExtendedControl()
			{
				MsgStackTrace();
				return null;
			}

			public void TransformCoords(ref POINT pPtlHimetric, ref POINTF pPtfContainer, XFORMCOORDS dwFlags)
			{
				MsgStackTrace();
			}

			public void TranslateAccelerator(ref MSG pMsg, KEYMODIFIERS grfModifiers)
			{
				MsgStackTraceChecked();
			}

			//---------------

			void IOleControlSite.OnFocus(int fGotFocus)
			{
				// When the document takes focus, the WinForms container is told to activate this
				// control, keeping ActiveControl in step with the document.
				if (fGotFocus!=0)
				{
					IContainerControl c = _ctrl.GetContainerControl();
					if (c!=null)
						c.ActivateControl(_ctrl);
				}
			}

			public void ShowPropertyFrame()
			{
				MsgStackTrace();
			}


			/// <summary>
			/// Maps the GUID of each interface of this class to its type. The field is static, so
			/// the map is built once and shared by all instances.
			/// </summary>
			static Hashtable _guids;

			public object QueryService(ref UUID guidService, ref UUID riid)
			{
				// The call succeeds only when the service GUID matches an interface this class
				// implements, and it then returns the site itself. riid is converted but never
				// compared, and every other service throws.
				Guid id_service = (Guid)guidService;
				Guid id_riid = (Guid)riid;

				if(_guids==null)
				{
					Hashtable guids = new Hashtable();
					
					foreach (Type iface in typeof(OleClientSiteImpl).GetInterfaces())
					{
						
						// Interfaces without GuidAttribute are skipped, and a GUID seen twice is
						// stored once.
						object[] objs = iface.GetCustomAttributes(typeof(GuidAttribute), false);
						if (objs!=null && objs.Length>0)
						{
							foreach (GuidAttribute attr in objs)
							{
								Guid ifaceguid = new Guid(attr.Value);
								if (!guids.ContainsKey(ifaceguid))
									guids.Add(ifaceguid, iface);
							}
						}

					}

					// The shared field is assigned only after the table is complete.
					_guids = guids;
				}
				
				if ((Type)_guids[id_service]!=null)
					return this;
				
				throw new COMException("not implemented", unchecked((int)0x80004002));
			}


			void IHostBehaviorInit.PopulateNamespaceTable()
			{
				MsgStackTrace();
			}

			IElementBehavior IElementBehaviorFactory.FindBehavior(string bstrBehavior, string bstrBehaviorUrl, IElementBehaviorSite pSite)
			{
				// No element behaviours are supplied, so every lookup throws.
				MsgStackTrace();
				throw new COMException("not implemented", unchecked((int)0x80004002));
			}

		}

		#endregion
	}
	
#pragma warning restore CA1416 // Проверка совместимости платформы
	
}
