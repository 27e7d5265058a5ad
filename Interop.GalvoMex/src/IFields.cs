/*
 * Declares a dual COM interface for a collection of CField objects, supporting adding a field,
 * finding one by a string ID, and a CleanUp call.
 */
namespace GalvoMex {
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    [ComImport()]
    [Guid("F9BECA15-BFB7-4A99-B014-FB0A4D0190D2")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    public interface IFields {
        
        /// <summary>
        /// The argument is marshalled as a COM interface pointer to a CField.
        /// </summary>
        [DispId(3)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Add([In()] [MarshalAs(UnmanagedType.Interface)] GalvoMex.CField Field);
        
        /// <summary>
        /// The ID travels as a BSTR; the matching CField comes back as an interface pointer.
        /// </summary>
        [DispId(4)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        GalvoMex.CField Find([In()] [MarshalAs(UnmanagedType.BStr)] string ID);
        
        [DispId(5)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void CleanUp();
    }
}
