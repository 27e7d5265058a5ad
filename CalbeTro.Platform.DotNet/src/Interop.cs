/*
 * Holds P/Invoke declarations for user32 window-text calls and a gdi32 pixel call, used as static
 * members only.
 */
using System;
using System.Windows.Forms;
using System.Text;
using System.Runtime.InteropServices;

namespace CalbeTro.Platform.DotNet
{
	//
	// a class containing the required win32 thunks
	//
	class Interop
	{
		[DllImport("User32.DLL")]
		public static extern int SetWindowText 
			( IntPtr hWnd, string text);

		[DllImport("User32.DLL")]
		public static extern int GetWindowText 
			( IntPtr hWnd, StringBuilder text, int count);

		[DllImport("GDI32.DLL")]
		public static extern int SetPixel
			( IntPtr hDC, int x, int y, int color);

		/// <summary>
		/// Private constructor stops instances; callers use the static externs.
		/// </summary>
		private Interop() {}
	}
}
