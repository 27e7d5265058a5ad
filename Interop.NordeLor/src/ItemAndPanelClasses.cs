/*
 * Declares managed wrappers for three COM classes so that .NET code can create them and call their
 * methods. No method has a managed body: each extern call is forwarded by the runtime to the COM
 * object, using the dispatch ID given on that member. None of the classes keeps any state on the
 * managed side.
 */
using System.Diagnostics.CodeAnalysis;
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

namespace NordeLor
{
    /// <summary>
    /// The runtime binds this class to its COM counterpart through the GUID, and FCanCreate lets
    /// callers create it with new.
    /// </summary>
    [ComImport]
    [Guid("2A445324-653F-4E5E-9494-60A443A0D114")]
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    public class CItemsClass : IItems, CItems
    {
        /// <summary>
        /// Before is marshaled as a VARIANT and may be omitted. Command goes in as an interface
        /// pointer, and an option interface comes back.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(2)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern CalbeTroPlatformUIInterfaces.ISBDOption Add(
            [In] [MarshalAs(UnmanagedType.Interface)] CalbeTroPlatformUIInterfaces.ISBDCommand Command,
            [Optional] [In] [MarshalAs(UnmanagedType.Struct)] ref object Before
        );

        [DispId(3)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Remove([MarshalAs(UnmanagedType.Struct)] ref object Index);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(4)]
        public virtual extern void Clear();

        /// <summary>
        /// Index is a VARIANT, so its type is not fixed here. The out parameter returns an options
        /// collection alongside the option that is found.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(5)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern CalbeTroPlatformUIInterfaces.ISBDOption Find(
            [In] [MarshalAs(UnmanagedType.Struct)] ref object Index,
            [MarshalAs(UnmanagedType.Interface)] out CalbeTroPlatformUIInterfaces.ISBDOptions Options
        );

        /// <summary>
        /// Unlike Add, this takes an existing option rather than a command, and it returns nothing.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(6)]
        public virtual extern void AddEx(
            [In] [MarshalAs(UnmanagedType.Interface)] CalbeTroPlatformUIInterfaces.ISBDOption Option,
            [Optional] [In] [MarshalAs(UnmanagedType.Struct)] ref object Before
        );
    }
    
    /// <summary>
    /// ComSourceInterfaces names the event interface, and the double null ends that list.
    /// DefaultMember makes Name the member used when no member name is given.
    /// </summary>
    [Guid("AE58B597-5420-4E6B-A361-170C2F783589")]
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [DefaultMember("Name")]
    [ComSourceInterfaces("NordeLor._ILinkPanelEvents\0\0")]
    [ComImport]
    public class CLinkPanelClass : ILinkPanel, CLinkPanel, _ILinkPanelEvents_Event
    {
        /// <summary>
        /// SpecialName marks this as the setter side of the Application property rather than an
        /// ordinary method.
        /// </summary>
        [SpecialName]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(101)]
        public virtual extern void let_Application(
            [In] [MarshalAs(UnmanagedType.Interface)] CalbeTroPlatformInterfaces.ISBDApplication pVal
        );

        /// <summary>
        /// HInstance crosses over as a raw IntPtr and Resource as a plain int.
        /// </summary>
        [DispId(105)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void LoadImageA([In] IntPtr HInstance, [In] int Resource);
    }
    
    [ComImport]
    [Guid("179BA486-2833-482A-9EED-B37122002B65")]
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    public class CPanelsClass : IPanels, CPanels
    {
        /// <summary>
        /// Only IPanel interface pointers are accepted, and no managed field keeps them.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(2)]
        public virtual extern void Add([In] [MarshalAs(UnmanagedType.Interface)] IPanel Panel);
    }
}
