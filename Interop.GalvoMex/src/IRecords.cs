/*
 * Declares a dual COM interface whose single method adds a CRecord to a collection.
 */
namespace GalvoMex {
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    [ComImport()]
    [Guid("60B871FF-E084-4135-A1E9-AA0706E89827")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    public interface IRecords {
        
        /// <summary>
        /// The record is passed as a COM interface pointer.
        /// </summary>
        [DispId(3)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Add([In()] [MarshalAs(UnmanagedType.Interface)] GalvoMex.CRecord Record);
    }
}
