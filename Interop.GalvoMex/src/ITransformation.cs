/*
 * Declares a dual COM interface for a transformation that loads an MSXML schema, exposes a
 * read-write set of sink fields, and converts a CRecords collection into a new one. Problems found
 * during conversion go into a CErrors object supplied by the caller. TransformErrorField maps a
 * sink field to another CField.
 */
namespace GalvoMex {
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    [ComImport()]
    [Guid("5AAEB2D9-3704-4801-BD48-F05C96A06DD7")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    public interface ITransformation {
        
        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Load([In()] [MarshalAs(UnmanagedType.Interface)] MSXML2.IXMLDOMDocument2 Schema);
        
        /// <summary>
        /// Declared as a normal C# property, but with a DispId on the property and on each accessor
        /// so that both map to COM property number 2.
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
        
        /// <summary>
        /// Source and Errors both go in as interface pointers; the converted records come back as a
        /// separate CRecords object.
        /// </summary>
        [DispId(3)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        GalvoMex.CRecords Transform([In()] [MarshalAs(UnmanagedType.Interface)] GalvoMex.CRecords Source, [In()] [MarshalAs(UnmanagedType.Interface)] GalvoMex.CErrors Errors);
        
        /// <summary>
        /// Takes one CField and returns a CField chosen by the COM implementation.
        /// </summary>
        [DispId(4)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        GalvoMex.CField TransformErrorField([In()] [MarshalAs(UnmanagedType.Interface)] GalvoMex.CField sinkField);
    }
}
