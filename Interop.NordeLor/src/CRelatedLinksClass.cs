/*
 * Wraps a creatable COM related-links object that raises events from _IRelatedLinksEvents. It
 * exposes read-only Name and hWnd, plus settable Application, Options and BackGndColor. Every
 * member is InternalCall, so all work happens in the COM object, and the explicit IRelatedLinks
 * members need a cast to reach.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Security;
using CalbeTroPlatformInterfaces;
using CalbeTroPlatformUIInterfaces;

#pragma warning disable CS0108, CS0114, CS0162, CS0219, CS1591

namespace NordeLor
{
    /// <summary>
    /// DefaultMember makes Name the default member for late-bound callers. The ComSourceInterfaces
    /// string lists the event interface in the attribute's null-separated form.
    /// </summary>
    [DefaultMember("Name")]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [ComSourceInterfaces("NordeLor._IRelatedLinksEvents\0\0")]
    [ComImport]
    [Guid("63D92E18-DBB1-4C90-B227-AC681E564003")]
    [ClassInterface(ClassInterfaceType.None)]
    public class CRelatedLinksClass : CRelatedLinks, _IRelatedLinksEvents_Event, IRelatedLinks2, IRelatedLinks
    {
        /// <summary>
        /// Under the type library importer's naming, let_Application is the by-value put of
        /// Application, separate from the set accessor's by-reference put. This public copy can be
        /// called without casting.
        /// </summary>
        [DispId(101)]
        [SpecialName]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void let_Application([In][MarshalAs(UnmanagedType.Interface)] ISBDApplication pVal);

        extern string IRelatedLinks.Name
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        /// <summary>
        /// The window handle comes back as an IntPtr; ComAliasName keeps the type library alias
        /// wireHWND for tools that read it.
        /// </summary>
        [ComAliasName("CalbeTroPlatformUIInterfaces.wireHWND")]
        extern IntPtr IRelatedLinks.hWnd
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: ComAliasName("CalbeTroPlatformUIInterfaces.wireHWND")]
            get;
        }

        extern ISBDApplication IRelatedLinks.Application
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            [param: MarshalAs(UnmanagedType.Interface)]
            set;
        }

        [SpecialName]
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IRelatedLinks.let_Application([In][MarshalAs(UnmanagedType.Interface)] ISBDApplication pVal);

        extern ISBDOptions IRelatedLinks.Options
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            [param: MarshalAs(UnmanagedType.Interface)]
            set;
        }

        extern uint IRelatedLinks.BackGndColor
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }
    }
}
