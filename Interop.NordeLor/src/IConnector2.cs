/*
 * Extends IConnector under its own interface Guid, redeclaring only let_Target.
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
    [ComImport]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    [Guid("40A20993-75AC-43B3-84B1-68EA8D846214")]
    public interface IConnector2 : IConnector
    {
        /// <summary>
        /// The new keyword hides IConnector.let_Target, so calls through an IConnector2 reference
        /// bind to this declaration with the same DispId 1.
        /// </summary>
        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        new void let_Target([In][MarshalAs(UnmanagedType.Interface)] CItem pVal);
    }
}
