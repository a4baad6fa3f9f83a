/*
 * Defines managed COM views of the MSHTML element behavior interfaces, letting .NET objects be
 * created as behaviors for HTML elements and receive their init, notify and detach calls.
 */
using System;
using System.Security.Principal;

using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

using mshtml;

namespace SydeLio
{
	/// <summary>
	/// The GUID and IUnknown layout must match the native interface, and member order sets the
	/// vtable slots, so members must not be reordered.
	/// </summary>
	[ComVisible(true), Guid("3050F425-98B5-11CF-BB82-00AA00BDCE0B"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IElementBehavior
	{
		void Init([In, MarshalAs(UnmanagedType.Interface)] IElementBehaviorSite pBehaviorSite);
		
		void Notify([In, MarshalAs(UnmanagedType.U4)]int dwEvent, [In]IntPtr pVar);
		
		void Detach();
	}
	
	[ComVisible(true), Guid("3050F429-98B5-11CF-BB82-00AA00BDCE0B"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IElementBehaviorFactory
	{
		[return: MarshalAs(UnmanagedType.Interface)]
		IElementBehavior FindBehavior([In, MarshalAs(UnmanagedType.BStr)] string bstrBehavior, [In, MarshalAs(UnmanagedType.BStr)] string bstrBehaviorUrl, [In, MarshalAs(UnmanagedType.Interface)] IElementBehaviorSite pSite);
	}
	
}
