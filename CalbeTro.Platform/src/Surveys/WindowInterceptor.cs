/*
 * Puts a CBT hook on the thread that constructs the interceptor and passes each window handle
 * about to be activated on that thread to the handler. Stop removes the hook.
 */
using System;
using System.Runtime.InteropServices;

namespace CalbeTro.Platform.Surveys.WindowInterceptor
{
    public delegate void ProcessWindowHandler(IntPtr hwnd);

    /// <summary>
    /// Hands each window that this thread activates, such as a dialog raised by the survey page, to
    /// a handler, through a computer-based training hook. Where user32 has no hooks (not Windows),
    /// nothing is intercepted.
    /// </summary>
    public class WindowInterceptor
    {
        private const int WH_CBT = 5;
        /// <summary>
        /// The CBT hook code that announces an activation. For this code, wParam carries the handle
        /// of the window being activated.
        /// </summary>
        private const int HCBT_ACTIVATE = 5;

        private delegate IntPtr HookProc(int nCode, IntPtr wParam, IntPtr lParam);

        [DllImport("user32.dll")]
        private static extern IntPtr SetWindowsHookEx(int idHook, HookProc lpfn, IntPtr hMod, int dwThreadId);

        [DllImport("user32.dll")]
        private static extern bool UnhookWindowsHookEx(IntPtr hhk);

        [DllImport("user32.dll")]
        private static extern IntPtr CallNextHookEx(IntPtr hhk, int nCode, IntPtr wParam, IntPtr lParam);

        [DllImport("kernel32.dll")]
        private static extern int GetCurrentThreadId();

        private readonly ProcessWindowHandler handler;
        /// <summary>
        /// Holds the delegate for the life of the interceptor, because the unmanaged hook keeps
        /// only a function pointer and a collected delegate would leave it dangling.
        /// </summary>
        private readonly HookProc hookProc;
        private IntPtr hook = IntPtr.Zero;

        public WindowInterceptor(ProcessWindowHandler handler)
        {
            this.handler = handler;
            this.hookProc = new HookProc(OnHook);
            try
            {
                // A null module together with the current thread id makes this a hook on this
                // thread only. On failure the call returns zero, just as when the catch blocks
                // below run, so Stop then does nothing.
                hook = SetWindowsHookEx(WH_CBT, hookProc, IntPtr.Zero, GetCurrentThreadId());
            }
            catch (EntryPointNotFoundException)
            {
            }
            catch (DllNotFoundException)
            {
            }
        }

        private IntPtr OnHook(int nCode, IntPtr wParam, IntPtr lParam)
        {
            if (nCode == HCBT_ACTIVATE)
            {
                // The handler runs inside the hook on the activating thread, before the call
                // passes on to the next hook.
                handler(wParam);
            }
            return CallNextHookEx(hook, nCode, wParam, lParam);
        }

        public void Stop()
        {
            if (hook != IntPtr.Zero)
            {
                UnhookWindowsHookEx(hook);
                // Clearing the handle makes a second Stop harmless.
                hook = IntPtr.Zero;
            }
        }
    }
}
