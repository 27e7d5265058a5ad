/*
 * Declares a dual COM collection of connectors indexed by an int, with a read, two kinds of write
 * and Add.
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
    [Guid("8E5EDFF7-C15C-48F4-B414-64DE2DACD20A")]
    [ComImport]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    public interface IConnectors
    {
        /// <summary>
        /// get_Item, let_Item and set_Item all use DispId 1, so late-bound callers see one indexed
        /// Item property with a getter and two puts.
        /// </summary>
        [DispId(1)]
        [SpecialName]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IConnector get_Item([In] int Index);

        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        void let_Item([In] int Index, [In][MarshalAs(UnmanagedType.Interface)] IConnector pVal);

        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        void set_Item([In] int Index, [In][MarshalAs(UnmanagedType.Interface)] IConnector pVal);

        /// <summary>
        /// Add takes the connector as an interface pointer under DispId 3.
        /// </summary>
        [DispId(3)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Add([In][MarshalAs(UnmanagedType.Interface)] IConnector Connector);
    }
}
