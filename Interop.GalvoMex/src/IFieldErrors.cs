/*
 * Declares a dual COM interface for recording an error that is tied to a particular CField.
 */
namespace GalvoMex {
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    [ComImport()]
    [Guid("E53E1A23-D3A8-47C5-95B4-E6FD9ACE2E95")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    public interface IFieldErrors {
        
        /// <summary>
        /// Same shape as IErrors.Add, except that Source is typed as a CField interface instead of
        /// a plain IDispatch object.
        /// </summary>
        [DispId(3)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Add([In()] [MarshalAs(UnmanagedType.Interface)] GalvoMex.CField Source, [In()] [MarshalAs(UnmanagedType.BStr)] string Description, [In()] int ErrorCode, [In()] int HelpContext);
    }
}
