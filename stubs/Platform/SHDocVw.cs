// Stand-in for Internet Explorer's browser type library (SHDocVw): declarations only, the part of
// the browser's event interface that the survey window listens to. Mono's WebBrowser has no
// ActiveX instance to raise it.
using System.Runtime.InteropServices;

namespace SHDocVw
{
    [ComImport, Guid("34A715A0-6587-11D0-924A-0020AFC7AC4D"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface DWebBrowserEvents2
    {
        [DispId(271)]
        void NavigateError([MarshalAs(UnmanagedType.IDispatch)] object pDisp, ref object URL, ref object Frame, ref object StatusCode, ref bool Cancel);
    }
}
