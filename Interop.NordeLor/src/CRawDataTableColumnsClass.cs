/*
 * Creatable COM collection of table columns whose only member, Add, forwards a column to the COM
 * object.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Security;

#pragma warning disable CS0108, CS0114, CS0162, CS0219, CS1591

namespace NordeLor
{
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [ComImport]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("9CFCAE25-9371-4494-B537-3145783C4DB0")]
    public class CRawDataTableColumnsClass : CRawDataTableColumns, IRawDataTableColumns
    {
        /// <summary>
        /// Add is public and virtual, so it is callable without a cast; the column crosses as an
        /// interface pointer under DispId 2.
        /// </summary>
        [DispId(2)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Add([In][MarshalAs(UnmanagedType.Interface)] IRawDataTableColumn Column);
    }
}
