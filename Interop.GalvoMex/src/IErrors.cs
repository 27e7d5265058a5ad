/*
 * Declares a dual COM interface for adding errors to a collection, either from separate parts or
 * as an already built IError object.
 */
namespace GalvoMex {
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    [ComImport()]
    [Guid("F34A057F-666B-4D28-A8BB-D06E200B19C7")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    public interface IErrors {
        
        /// <summary>
        /// The source object is marshalled as IDispatch and the description as a BSTR; both
        /// integers pass straight through as 32-bit values.
        /// </summary>
        [DispId(3)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Add([In()] [MarshalAs(UnmanagedType.IDispatch)] object Source, [In()] [MarshalAs(UnmanagedType.BStr)] string Description, [In()] int ErrorCode, [In()] int HelpContext);
        
        /// <summary>
        /// Adds an existing IError instead of building one from separate parts as Add does.
        /// </summary>
        [DispId(4)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void AddError([In()] [MarshalAs(UnmanagedType.Interface)] GalvoMex.IError error);
    }
}
