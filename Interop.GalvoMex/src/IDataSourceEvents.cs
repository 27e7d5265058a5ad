/*
 * Declares a dispatch-only COM interface carrying a single Progress notification, plus a managed
 * delegate type with the same signature.
 */
namespace GalvoMex {
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    [ComImport()]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [Guid("1F23C63F-1F39-4DAF-BDAB-6C84FCD3321B")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable)]
    public interface IDataSourceEvents {
        
        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Progress([In()] double Progress);
    }
    
    /// <summary>
    /// Takes one double, matching IDataSourceEvents.Progress, so a handler of this type can receive
    /// that call's argument unchanged.
    /// </summary>
    [ComVisible(false)]
    public delegate void IDataSourceEvents_ProgressEventHandler([In()] double Progress);
}
