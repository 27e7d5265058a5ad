/*
 * Declares managed views of COM dual interfaces for a dashboard, its pages, a callback contract,
 * and collections of readers and sources, so .NET code can call the native objects through
 * runtime-callable wrappers. Casting a wrapper to one of these interfaces queries the object for
 * that interface's Guid, so a cast to IDashboard2, IDashboard3 or IDashboard4 succeeds only if the
 * native object implements that Guid. The dashboard takes an application and a page, refreshes the
 * page and builds headlines from a cached data reader. The page exposes panels, readers and
 * sources, turns an IDataReader into a CCachedDataReader, and renders to a string.
 * IDashboardCallback is a separate contract with its own DispIds and is not part of the dashboard
 * or page chains.
 */
namespace NordeLor {
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// The dashboard's COM interface. TypeLibType combines the dual and dispatchable flags, so
    /// callers may bind early through the vtable or late through IDispatch by DispId. Vtable slots
    /// follow declaration order, so members must not be reordered, inserted or removed.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("9E8A4000-F9F5-4A20-AC80-287D697DAD45")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    [System.Reflection.DefaultMemberAttribute("Name")]
    public interface IDashboard : ISBDControl {
        
        /// <summary>
        /// DispId 0 is the COM default-value id and matches DefaultMember("Name"), so late-bound
        /// callers asking for the default member reach Name. This applies both to IDispatch callers
        /// using id 0 and to .NET reflection callers that use DefaultMember. The returned BSTR is
        /// copied into a managed string by the marshaler, which then frees the native copy.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(0)]
        string Name {
            // Only a getter is declared, so Name is read-only through this interface and through
            // every interface that redeclares it.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(0)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }
        
        /// <summary>
        /// The window handle comes back as a pointer-sized IntPtr. The ComAliasName only records
        /// the type-library alias for tools and does not change how the value is marshaled. The
        /// property is read-only because no setter is declared.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        [System.Runtime.InteropServices.ComAliasNameAttribute("CalbeTroPlatformUIInterfaces.wireHWND")]
        System.IntPtr hWnd {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(1)]
            [return: System.Runtime.InteropServices.ComAliasNameAttribute("CalbeTroPlatformUIInterfaces.wireHWND")]
            get;
        }
        
        /// <summary>
        /// The getter returns an interface pointer that the marshaler wraps in a runtime-callable
        /// wrapper. A null native pointer comes back as null.
        /// </summary>
        CalbeTroPlatformInterfaces.ISBDApplication Application {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(101)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
            // This setter and let_Application share DispId 101. COM lets one property id accept
            // both a by-value put and a by-reference put, and IDispatch tells them apart by invoke
            // kind rather than by id, so both entries must keep DispId 101.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(101)]
            [param: System.Runtime.InteropServices.InAttribute()]
            [param: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            set;
        }
        
        /// <summary>
        /// let_Application is a second, accessor-style assignment entry for Application, called as
        /// an ordinary method with the same interface-marshaled argument as the setter. Its vtable
        /// slot comes after the property accessors, so moving it shifts every later member.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(101)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        void let_Application([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] CalbeTroPlatformInterfaces.ISBDApplication pVal);
        
        /// <summary>
        /// Page follows the same pattern as Application, with DispId 102 on the getter, the setter
        /// and let_Page. The value crosses as an IDashboardPage interface pointer.
        /// </summary>
        IDashboardPage Page {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(102)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
            // The setter passes the page in only. Both this setter and let_Page map to DispId 102,
            // distinguished by invoke kind for late-bound callers.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(102)]
            [param: System.Runtime.InteropServices.InAttribute()]
            [param: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            set;
        }
        
        /// <summary>
        /// let_Page is the by-value assignment counterpart of the Page setter. It must stay
        /// directly after the Page accessors to keep the vtable order.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(102)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        void let_Page([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] IDashboardPage pVal);
        
        /// <summary>
        /// RefreshPage takes no arguments and returns nothing. PreserveSig is not set, so a failing
        /// HRESULT from the native side is thrown as an exception rather than returned.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(103)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void RefreshPage();
        
        /// <summary>
        /// CreateHeadline passes Title as a BSTR and the data source as an interface pointer.
        /// Headline is passed by reference, that is, as a pointer to an interface pointer, so the
        /// result arrives through Headline rather than through a return value.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(104)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void CreateHeadline([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string Title, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] CalbeTroDatasource.CCachedDataReader DataSource, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] ref CHeadline Headline);
    }
    
    /// <summary>
    /// IDashboard2 extends IDashboard. It repeats each inherited member with the same DispId and
    /// appends Print, so late-bound calls by id behave the same on either interface.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("32CF7787-3CA0-488B-BC3A-3D55633CB150")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    [System.Reflection.DefaultMemberAttribute("Name")]
    public interface IDashboard2 : IDashboard {
        
        /// <summary>
        /// Redeclaring Name hides the inherited member in C#. A call through an IDashboard2
        /// reference therefore binds to this declaration and its position in IDashboard2's own
        /// vtable.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(0)]
        string Name {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(0)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        [System.Runtime.InteropServices.ComAliasNameAttribute("CalbeTroPlatformUIInterfaces.wireHWND")]
        System.IntPtr hWnd {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(1)]
            [return: System.Runtime.InteropServices.ComAliasNameAttribute("CalbeTroPlatformUIInterfaces.wireHWND")]
            get;
        }
        
        /// <summary>
        /// Application keeps DispId 101 here, matching IDashboard. A DispId must stay identical
        /// across the chain so a late-bound caller gets the same member whichever interface it
        /// queried.
        /// </summary>
        CalbeTroPlatformInterfaces.ISBDApplication Application {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(101)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(101)]
            [param: System.Runtime.InteropServices.InAttribute()]
            [param: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            set;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(101)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        void let_Application([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] CalbeTroPlatformInterfaces.ISBDApplication pVal);
        
        IDashboardPage Page {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(102)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(102)]
            [param: System.Runtime.InteropServices.InAttribute()]
            [param: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            set;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(102)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        void let_Page([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] IDashboardPage pVal);
        
        /// <summary>
        /// RefreshPage and CreateHeadline keep ids 103 and 104. Their order here must match
        /// IDashboard's so the shared slots line up.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(103)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void RefreshPage();
        
        [System.Runtime.InteropServices.DispIdAttribute(104)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void CreateHeadline([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string Title, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] CalbeTroDatasource.CCachedDataReader DataSource, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] ref CHeadline Headline);
        
        /// <summary>
        /// Print is the only member added at this level. It takes id 200, outside the 0–104 range
        /// used by inherited members, and it sits after them so the earlier slots keep their
        /// positions.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(200)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Print();
    }
    
    /// <summary>
    /// IDashboard3 extends IDashboard2. It repeats the inherited members in the same order and ids
    /// and appends Locale with id 300.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("FF427A68-FA64-4692-8530-AFDE62010559")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    [System.Reflection.DefaultMemberAttribute("Name")]
    public interface IDashboard3 : IDashboard2 {
        
        /// <summary>
        /// Name is read-only here as well, with DispId 0 and the same DefaultMember binding as in
        /// the base interfaces.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(0)]
        string Name {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(0)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        [System.Runtime.InteropServices.ComAliasNameAttribute("CalbeTroPlatformUIInterfaces.wireHWND")]
        System.IntPtr hWnd {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(1)]
            [return: System.Runtime.InteropServices.ComAliasNameAttribute("CalbeTroPlatformUIInterfaces.wireHWND")]
            get;
        }
        
        CalbeTroPlatformInterfaces.ISBDApplication Application {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(101)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(101)]
            [param: System.Runtime.InteropServices.InAttribute()]
            [param: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            set;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(101)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        void let_Application([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] CalbeTroPlatformInterfaces.ISBDApplication pVal);
        
        IDashboardPage Page {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(102)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(102)]
            [param: System.Runtime.InteropServices.InAttribute()]
            [param: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            set;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(102)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        void let_Page([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] IDashboardPage pVal);
        
        [System.Runtime.InteropServices.DispIdAttribute(103)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void RefreshPage();
        
        [System.Runtime.InteropServices.DispIdAttribute(104)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void CreateHeadline([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string Title, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] CalbeTroDatasource.CCachedDataReader DataSource, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] ref CHeadline Headline);
        
        /// <summary>
        /// Print keeps DispId 200 and its place after CreateHeadline, ahead of the new Locale
        /// property.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(200)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Print();
        
        /// <summary>
        /// Locale is a read/write unsigned 32-bit value with DispId 300. It is blittable, so it
        /// crosses by value without a MarshalAs attribute.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(300)]
        uint Locale {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(300)]
            get;
            // The setter is marked In only, so nothing is copied back to the caller's value after
            // the call.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(300)]
            [param: System.Runtime.InteropServices.InAttribute()]
            set;
        }
    }
    
    /// <summary>
    /// IDashboard4 extends IDashboard3 but redeclares only the members from let_Application onward
    /// and adds CreateHeadline2. Name, hWnd, the Application and Page properties, and Locale remain
    /// reachable through the inherited interface types.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("0B496755-3FE9-4341-989D-E37691919A92")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    [System.Reflection.DefaultMemberAttribute("Name")]
    public interface IDashboard4 : IDashboard3 {
        
        /// <summary>
        /// let_Application keeps DispId 101, so late-bound assignment resolves to the same id as on
        /// the earlier interfaces.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(101)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        void let_Application([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] CalbeTroPlatformInterfaces.ISBDApplication pVal);
        
        [System.Runtime.InteropServices.DispIdAttribute(102)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        void let_Page([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] IDashboardPage pVal);
        
        [System.Runtime.InteropServices.DispIdAttribute(103)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void RefreshPage();
        
        /// <summary>
        /// CreateHeadline keeps DispId 104 next to its newer counterpart, so callers that hold a
        /// CHeadline can still use it through IDashboard4.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(104)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void CreateHeadline([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string Title, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] CalbeTroDatasource.CCachedDataReader DataSource, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] ref CHeadline Headline);
        
        [System.Runtime.InteropServices.DispIdAttribute(200)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Print();
        
        /// <summary>
        /// CreateHeadline2 takes the same Title and DataSource arguments as CreateHeadline, but
        /// passes an IHeadline2 by reference and uses DispId 400. Callers pick one or the other by
        /// the headline type they hold.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(400)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void CreateHeadline2([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string Title, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] CalbeTroDatasource.CCachedDataReader DataSource, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] ref IHeadline2 Headline);
    }
    
    /// <summary>
    /// IDashboardCallback is a dual interface of its own, so its DispIds form a separate space. Id
    /// 1 here is Refresh, not hWnd, and id 5 here is Print, not the dashboard's id 200.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("F3A23FC9-5A40-4CA6-9A8D-C0AC9E282743")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    public interface IDashboardCallback {
        
        /// <summary>
        /// Refresh takes no arguments and returns nothing. It is unrelated by id to
        /// IDashboardPage.Refresh (id 5) and IDataReaders.Refresh (id 3).
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Refresh();
        
        /// <summary>
        /// PageItem and DataIndex cross as 32-bit integers by value. ControlArea is an object
        /// marshaled as UnmanagedType.Struct, which means a VARIANT: any value a VARIANT can hold
        /// passes through, and null becomes an empty VARIANT.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void DrillDown([System.Runtime.InteropServices.InAttribute()] int PageItem, [System.Runtime.InteropServices.InAttribute()] int DataIndex, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] object ControlArea);
        
        /// <summary>
        /// RelatedLink1 and RelatedLink2 each take only a PageItem integer and differ only in name
        /// and DispId (3 and 4). A late-bound call must use the exact id.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void RelatedLink1([System.Runtime.InteropServices.InAttribute()] int PageItem);
        
        [System.Runtime.InteropServices.DispIdAttribute(4)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void RelatedLink2([System.Runtime.InteropServices.InAttribute()] int PageItem);
        
        /// <summary>
        /// This Print has DispId 5 in the callback's id space. It shares only its name with
        /// IDashboard2.Print.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(5)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Print();
        
        /// <summary>
        /// StartingPrint and FinishedPrint take no arguments and carry no state in their
        /// signatures. Any pairing between them is left to the implementer.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(7)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void StartingPrint();
        
        [System.Runtime.InteropServices.DispIdAttribute(8)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void FinishedPrint();
        
        /// <summary>
        /// Cursor takes no arguments and returns nothing, with DispId 9.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(9)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Cursor();
    }
    
    /// <summary>
    /// IDashboardPage exposes three read-only collections (Panels, DataReaders and DataSources),
    /// read/write grid dimensions (Columns and Rows), and Render, AddDataReader and Refresh. Vtable
    /// order follows declaration order, so reordering breaks early-bound callers.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("EDCD3B08-040C-4A86-8F16-1B2CD18029CF")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    public interface IDashboardPage {
        
        /// <summary>
        /// Panels is read-only and returns a CPanels interface pointer wrapped for managed use.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        CPanels Panels {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(1)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        CDataReaders DataReaders {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(2)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }
        
        /// <summary>
        /// Render returns its output as a BSTR, which the marshaler converts to a managed string
        /// and frees. A null BSTR becomes a null string.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        string Render();
        
        /// <summary>
        /// AddDataReader takes an IDataReader and returns a CCachedDataReader, which is a different
        /// interface type. That returned type is what IDashboard.CreateHeadline and
        /// IDataReaders.Add accept, so the returned object can be passed straight to them.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(4)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        CalbeTroDatasource.CCachedDataReader AddDataReader([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] CalbeTroDatasource.IDataReader DataReader);
        
        /// <summary>
        /// Refresh has DispId 5 in the page's id space. It takes no arguments, and a failing
        /// HRESULT surfaces as an exception.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(5)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Refresh();
        
        /// <summary>
        /// Columns is a signed 32-bit integer passed by value. No range is enforced in this
        /// declaration, so any bounds checking happens on the native side.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(6)]
        int Columns {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(6)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(6)]
            [param: System.Runtime.InteropServices.InAttribute()]
            set;
        }
        
        /// <summary>
        /// Rows mirrors Columns, with DispId 7 and the same by-value signed 32-bit marshaling in
        /// both directions.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(7)]
        int Rows {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(7)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(7)]
            [param: System.Runtime.InteropServices.InAttribute()]
            set;
        }
        
        /// <summary>
        /// DataSources is read-only and returns a CDataSources interface pointer with DispId 8.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(8)]
        CDataSources DataSources {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(8)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }
    }
    
    /// <summary>
    /// IDashboardPage2 extends IDashboardPage. It repeats the inherited members with ids 1–8 in the
    /// same order and appends PrintLandscape with id 10.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("659089E3-9547-479F-A779-6B7C16E1E3DB")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    public interface IDashboardPage2 : IDashboardPage {
        
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        CPanels Panels {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(1)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        CDataReaders DataReaders {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(2)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        string Render();
        
        [System.Runtime.InteropServices.DispIdAttribute(4)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        CalbeTroDatasource.CCachedDataReader AddDataReader([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] CalbeTroDatasource.IDataReader DataReader);
        
        [System.Runtime.InteropServices.DispIdAttribute(5)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Refresh();
        
        [System.Runtime.InteropServices.DispIdAttribute(6)]
        int Columns {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(6)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(6)]
            [param: System.Runtime.InteropServices.InAttribute()]
            set;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(7)]
        int Rows {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(7)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(7)]
            [param: System.Runtime.InteropServices.InAttribute()]
            set;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(8)]
        CDataSources DataSources {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(8)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }
        
        /// <summary>
        /// PrintLandscape is a read/write bool. COM interface bools marshal by default as
        /// VARIANT_BOOL, so true crosses as -1 and false as 0.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(10)]
        bool PrintLandscape {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(10)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(10)]
            [param: System.Runtime.InteropServices.InAttribute()]
            set;
        }
    }
    
    /// <summary>
    /// IDashboardPage3 extends IDashboardPage2 but redeclares only Render, AddDataReader and
    /// Refresh, with their original ids 3–5. The properties remain reachable through the base
    /// interface types.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("ECD9560A-7E1D-4ED7-ACDC-961C7BA1FDC1")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    public interface IDashboardPage3 : IDashboardPage2 {
        
        /// <summary>
        /// Render keeps DispId 3 and BSTR marshaling, so its late-bound behavior matches the
        /// earlier page interfaces.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        string Render();
        
        [System.Runtime.InteropServices.DispIdAttribute(4)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        CalbeTroDatasource.CCachedDataReader AddDataReader([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] CalbeTroDatasource.IDataReader DataReader);
        
        [System.Runtime.InteropServices.DispIdAttribute(5)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Refresh();
    }
    
    /// <summary>
    /// IDataReaders adds cached readers and refreshes them. Add accepts the CCachedDataReader type
    /// that IDashboardPage.AddDataReader returns.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("72D631F8-D3FC-4398-9674-3D3694340AB5")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    public interface IDataReaders {
        
        /// <summary>
        /// Add passes the reader in only as an interface pointer and returns nothing. A failing
        /// HRESULT is thrown.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Add([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] CalbeTroDatasource.CCachedDataReader DataReader);
        
        /// <summary>
        /// Refresh takes no arguments, with DispId 3 in this interface's own id space.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Refresh();
    }
    
    /// <summary>
    /// IDataSources holds IDataSource objects and exposes Open and Close for them. Its ids start at
    /// 2, like those of IDataReaders.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("8C51222F-C7E2-4E79-8844-D481684A508B")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    public interface IDataSources {
        
        /// <summary>
        /// Add accepts a CalbeTroDatasource.IDataSource as an interface pointer. The parameter is
        /// named DataReader, but its type is IDataSource.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Add([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] CalbeTroDatasource.IDataSource DataReader);
        
        /// <summary>
        /// Open takes no arguments and returns nothing. A failing HRESULT surfaces as an exception.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Open();
        
        /// <summary>
        /// Close has DispId 4 and, like Open, returns nothing. Failures are reported by exception.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(4)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Close();
    }
}
