/*
 * Declares a dual COM interface for an import engine that is given a CSV data source, a data sink
 * and an MSXML schema document, and then runs Import on a source string. Failures come back as a
 * CErrors collection through an out parameter rather than as a return value.
 */
namespace GalvoMex {
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    [ComImport()]
    [Guid("0D73DB22-4CC6-46FB-8453-8FD40DB77316")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    public interface IImportEngine {
        
        /// <summary>
        /// DataSource, DataSink and SourceSchema are write-only here: the interface has only these
        /// let_ setters and no getters, marked with SpecialName as property accessors.
        /// </summary>
        [DispId(1)]
        [SpecialName]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void let_DataSource([In()] [MarshalAs(UnmanagedType.Interface)] GalvoMex.CCSVDataSource pVal);
        
        [DispId(2)]
        [SpecialName]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void let_DataSink([In()] [MarshalAs(UnmanagedType.Interface)] GalvoMex.IDataSink pVal);
        
        [DispId(3)]
        [SpecialName]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void let_SourceSchema([In()] [MarshalAs(UnmanagedType.Interface)] MSXML2.IXMLDOMDocument2 pVal);
        
        /// <summary>
        /// Source is sent as a BSTR; pErrors is an out parameter that the COM object fills with a
        /// CErrors interface.
        /// </summary>
        [DispId(4)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Import([In()] [MarshalAs(UnmanagedType.BStr)] string Source, [MarshalAs(UnmanagedType.Interface)] out GalvoMex.CErrors pErrors);
    }
}
