/*
 * Hands out every image and icon the program asks for by name, each a new blank 16x16 item built
 * on each read of its property. No property caches its value, so two reads of the same name give
 * two distinct objects, and the code that reads one holds the only reference to it. The Bitmap
 * properties all go through Blank, and the four Icon properties go through BlankIcon, which turns
 * such a bitmap into an icon.
 */
using System.Drawing;

namespace SydeLio.Properties
{
	/// <summary>
	/// The program's images and icons: the art is missing, so each is a blank (transparent) 16x16
	/// placeholder, made when first asked for.
	/// </summary>
	internal static class Resources
	{
		/// <summary>
		/// Uses the default 32-bit ARGB pixel format and draws nothing on the bitmap, so its pixels
		/// are left as they start.
		/// </summary>
		static Bitmap Blank() { return new Bitmap(16, 16); }
		/// <summary>
		/// Builds a fresh bitmap, asks it for an icon handle with GetHicon and wraps that handle in
		/// an Icon; the bitmap itself is not kept anywhere.
		/// </summary>
		static Icon BlankIcon() { return Icon.FromHandle(Blank().GetHicon()); }

		/// <summary>
		/// Each getter calls Blank anew, so a form that sets the same image on several controls
		/// gets separate bitmaps, all of the same size.
		/// </summary>
		internal static Bitmap Organize { get { return Blank(); } }
		internal static Bitmap accept { get { return Blank(); } }
		internal static Bitmap agent { get { return Blank(); } }
		internal static Bitmap agent_chat { get { return Blank(); } }
		internal static Bitmap agent_delete { get { return Blank(); } }
		internal static Bitmap application_key { get { return Blank(); } }
		internal static Bitmap bell { get { return Blank(); } }
		internal static Bitmap bullet_wrench { get { return Blank(); } }
		internal static Bitmap cannedmsg { get { return Blank(); } }
		internal static Bitmap color { get { return Blank(); } }
		internal static Bitmap connect2 { get { return Blank(); } }
		internal static Bitmap customer { get { return Blank(); } }
		internal static Bitmap defaultavatar { get { return Blank(); } }
		internal static Bitmap delete { get { return Blank(); } }
		internal static Bitmap down { get { return Blank(); } }
		internal static Bitmap emotion { get { return Blank(); } }
		internal static Bitmap exclamation { get { return Blank(); } }
		internal static Bitmap exit { get { return Blank(); } }
		internal static Bitmap font { get { return Blank(); } }
		internal static Bitmap group { get { return Blank(); } }
		internal static Bitmap group_add { get { return Blank(); } }
		internal static Bitmap group_delete { get { return Blank(); } }
		internal static Bitmap group_edit { get { return Blank(); } }
		internal static Bitmap help { get { return Blank(); } }
		internal static Bitmap history { get { return Blank(); } }
		internal static Bitmap home { get { return Blank(); } }
		internal static Bitmap icon_disconnect { get { return Blank(); } }
		internal static Bitmap icon_file { get { return Blank(); } }
		internal static Bitmap icon_members { get { return Blank(); } }
		internal static Bitmap icon_members1 { get { return Blank(); } }
		internal static Bitmap im_away { get { return Blank(); } }
		internal static Bitmap im_blocked { get { return Blank(); } }
		internal static Bitmap im_blocked_busy { get { return Blank(); } }
		internal static Bitmap im_offline { get { return Blank(); } }
		internal static Bitmap im_online { get { return Blank(); } }
		internal static Bitmap invite { get { return Blank(); } }
		internal static Bitmap livechat { get { return Blank(); } }
		internal static Bitmap mail { get { return Blank(); } }
		internal static Bitmap mails_stack { get { return Blank(); } }
		internal static Bitmap managers_default { get { return Blank(); } }
		internal static Bitmap note { get { return Blank(); } }
		internal static Bitmap nudge { get { return Blank(); } }
		internal static Bitmap option { get { return Blank(); } }
		internal static Bitmap read { get { return Blank(); } }
		internal static Bitmap save { get { return Blank(); } }
		internal static Bitmap search { get { return Blank(); } }
		internal static Bitmap smallnote { get { return Blank(); } }
		internal static Bitmap tabclose1 { get { return Blank(); } }
		internal static Bitmap tabclose2 { get { return Blank(); } }
		internal static Bitmap transfer { get { return Blank(); } }
		internal static Bitmap up { get { return Blank(); } }
		internal static Bitmap user_go { get { return Blank(); } }
		/// <summary>
		/// These four differ from the bitmaps above only in type: each read goes through BlankIcon
		/// and gives a new 16x16 Icon.
		/// </summary>
		internal static Icon task_cl { get { return BlankIcon(); } }
		internal static Icon task_cs { get { return BlankIcon(); } }
		internal static Icon task_da { get { return BlankIcon(); } }
		internal static Icon task_rq { get { return BlankIcon(); } }
	}
}
