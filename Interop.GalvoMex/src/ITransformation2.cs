/*
 * Declares a dual COM interface that extends ITransformation and repeats its four members with the
 * same DispIds and signatures. COM interop does not carry base interface vtable slots into a
 * derived ComImport interface, so the inherited members must be declared again here, in the same
 * order, to sit in the right slots.
 */
namespace GalvoMex {
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    [ComImport()]
    [Guid("F39C1A67-C827-4462-A272-0B3DB78204CD")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    public interface ITransformation2 : GalvoMex.ITransformation {
        
        /// <summary>
        /// Load stands in the first slot after the IDispatch methods, as in ITransformation; moving
        /// or dropping any of these repeated members shifts every later slot, so calls would reach
        /// the wrong native method.
        /// </summary>
        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Load([In()] [MarshalAs(UnmanagedType.Interface)] MSXML2.IXMLDOMDocument2 Schema);
        
        /// <summary>
        /// Re-declares SinkFields with the same DispId 2 as in ITransformation.
        /// </summary>
        [DispId(2)]
        GalvoMex.CFields SinkFields {
            [DispId(2)]
            [return: MarshalAs(UnmanagedType.Interface)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
            [DispId(2)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.Interface)]
            set;
        }
        
        [DispId(3)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        GalvoMex.CRecords Transform([In()] [MarshalAs(UnmanagedType.Interface)] GalvoMex.CRecords Source, [In()] [MarshalAs(UnmanagedType.Interface)] GalvoMex.CErrors Errors);
        
        [DispId(4)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        GalvoMex.CField TransformErrorField([In()] [MarshalAs(UnmanagedType.Interface)] GalvoMex.CField sinkField);
    }
}
