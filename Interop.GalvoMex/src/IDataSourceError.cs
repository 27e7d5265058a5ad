/*
 * Declares a dual COM interface, callable through its vtable or through IDispatch, that takes an
 * IError and hands back another IError from the COM object.
 */
namespace GalvoMex {
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    [ComImport()]
    [Guid("1DC02CC1-AF12-4553-A5B1-E78B8381B958")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    public interface IDataSourceError {
        
        /// <summary>
        /// DispId 1 is the number IDispatch callers use, so it must stay as it is even if the
        /// method is renamed.
        /// </summary>
        [DispId(1)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        GalvoMex.IError SpecialiseError([In()] [MarshalAs(UnmanagedType.Interface)] GalvoMex.IError error);
    }
}
