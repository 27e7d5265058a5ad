/*
 * Declares a creatable COM class for one table column whose members have no managed body. Each
 * accessor is marked InternalCall, so the runtime forwards it to the COM object created from the
 * class Guid. Every property is implemented explicitly, once per interface. Title, Field,
 * Alignment, FormatFlags, NegativeCssClass, CssClass and FormatString therefore exist on both
 * IRawDataTableColumn and IRawDataTableColumn2, and a caller reaches them only after casting to
 * one of those interfaces. String values cross as BSTRs and enum values as their integer values.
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
    /// ComImport with ClassInterfaceType.None means no class interface is generated. Constructing
    /// this class with new asks COM to create the object registered under this Guid, which
    /// FCanCreate allows.
    /// </summary>
    [ComImport]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("E3690BB3-C813-4BD0-8142-965345F62E0F")]
    public class CRawDataTableColumnClass : CRawDataTableColumn, IRawDataTableColumn3, IRawDataTableColumn2, IRawDataTableColumn
    {
        /// <summary>
        /// This is an explicit implementation: the Title declared here runs only when the caller's
        /// reference has the static type IRawDataTableColumn2. The Title further down serves
        /// IRawDataTableColumn.
        /// </summary>
        extern string IRawDataTableColumn2.Title
        {
            // No body is written; InternalCall hands the get to the COM object, and the marshaler
            // turns the returned BSTR into a managed string.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            // The In direction means the value is marshaled only toward the COM object as a BSTR,
            // and nothing is copied back.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        extern string IRawDataTableColumn.Title
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        extern string IRawDataTableColumn2.Field
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        extern string IRawDataTableColumn.Field
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        /// <summary>
        /// Enum-typed properties carry no MarshalAs, so the TableAlignment value crosses as its
        /// underlying integer.
        /// </summary>
        extern TableAlignment IRawDataTableColumn2.Alignment
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }

        extern TableAlignment IRawDataTableColumn.Alignment
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }

        /// <summary>
        /// FormatFlags, like Alignment, crosses as its enum's integer value, and its setter follows
        /// the same In rule as the string properties.
        /// </summary>
        extern TableFormatFlags IRawDataTableColumn2.FormatFlags
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }

        extern TableFormatFlags IRawDataTableColumn.FormatFlags
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }

        extern string IRawDataTableColumn2.NegativeCssClass
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        extern string IRawDataTableColumn.NegativeCssClass
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        extern string IRawDataTableColumn2.CssClass
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        extern string IRawDataTableColumn.CssClass
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        extern string IRawDataTableColumn2.FormatString
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        extern string IRawDataTableColumn.FormatString
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        /// <summary>
        /// DrillDownImage is declared here only for IRawDataTableColumn2, so a caller holding an
        /// IRawDataTableColumn must cast to IRawDataTableColumn2 to use it.
        /// </summary>
        extern string IRawDataTableColumn2.DrillDownImage
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
    }
}
