/*
 * Describes a dual COM connector with a target CItem, a side at each end and a path shape. Because
 * the interface is ComImport, the declaration order of its members fixes the vtable slots the
 * runtime calls, so members must not be reordered.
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
    /// <summary>
    /// Connector interface. TypeLibType marks it dispatchable, so each accessor pair shares
    /// one DispId.
    /// </summary>
    [ComImport]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    [Guid("BB75B81A-D7A1-4F79-AF72-6BA5DE58A833")]
    public interface IConnector
    {
        CItem Target
        {
            [DispId(1)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
            [DispId(1)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            [param: MarshalAs(UnmanagedType.Interface)]
            set;
        }

        /// <summary>
        /// let_Target is the by-value put of Target and shares DispId 1 with the set accessor,
        /// which the type library importer treats as the by-reference put.
        /// </summary>
        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        void let_Target([In][MarshalAs(UnmanagedType.Interface)] CItem pVal);

        /// <summary>
        /// FromLocation takes one of the four ConnectorLocation sides; ToLocation below works the
        /// same way for the other end.
        /// </summary>
        [DispId(2)]
        ConnectorLocation FromLocation
        {
            [DispId(2)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(2)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }

        [DispId(3)]
        ConnectorLocation ToLocation
        {
            [DispId(3)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(3)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }

        /// <summary>
        /// Path selects one of the two ConnectorPath values.
        /// </summary>
        [DispId(4)]
        ConnectorPath Path
        {
            [DispId(4)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(4)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }
    }
}
