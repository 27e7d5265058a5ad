/*
 * Declares a dispatch-only COM event interface with a single progress notification, plus a managed
 * delegate type whose signature matches it.
 */
namespace GalvoMex {
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    [ComImport()]
    [Guid("BC0DE1ED-6104-4AFB-9110-DEFF48A2AFE3")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [TypeLibType(TypeLibTypeFlags.FDispatchable)]
    public interface _IImportEngineEvents {
        
        /// <summary>
        /// Calls arrive through IDispatch by DispId 1, so the number matters here rather than the
        /// position of the method.
        /// </summary>
        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void ProgressEvent([In()] double Progress);
    }
    
    /// <summary>
    /// Takes one double, the same argument as ProgressEvent, so a handler of this type can receive
    /// that notification's value.
    /// </summary>
    [ComVisible(false)]
    public delegate void _IImportEngineEvents_ProgressEventEventHandler([In()] double Progress);
}
