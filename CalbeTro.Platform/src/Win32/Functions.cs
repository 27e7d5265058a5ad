/*
 * Declares the user32 calls that walk windows and read or set their captions. An EnumProc is
 * called once for each window and returns false to stop the walk. Text calls copy at most
 * nMaxCount characters into the StringBuilder, so its capacity should be at least that.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace Win32
{
    /// <summary>
    /// The user32 calls that list windows and read or set their captions.
    /// </summary>
    public class Functions
    {
        /// <summary>
        /// The delegate has to stay reachable until EnumWindows or EnumChildWindows returns.
        /// </summary>
        public delegate bool EnumProc(IntPtr hwnd, int lParam);

        [DllImport("user32.dll")]
        public static extern bool EnumWindows(EnumProc lpEnumFunc, int lParam);

        [DllImport("user32.dll")]
        public static extern bool EnumChildWindows(IntPtr hWndParent, EnumProc lpEnumFunc, int lParam);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern int GetClassName(IntPtr hWnd, StringBuilder lpClassName, int nMaxCount);

        /// <summary>
        /// Returns the number of characters copied, and zero when the window has no caption or the
        /// call fails.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern int GetWindowText(IntPtr hWnd, StringBuilder lpString, int nMaxCount);

        /// <summary>
        /// Declared as Unicode only, so the builder always receives UTF-16 text whatever the
        /// platform default is.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        public static extern int InternalGetWindowText(IntPtr hWnd, StringBuilder lpString, int nMaxCount);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern bool SetWindowText(IntPtr hWnd, string lpString);

        [DllImport("user32.dll")]
        public static extern IntPtr GetParent(IntPtr hWnd);
    }
}
