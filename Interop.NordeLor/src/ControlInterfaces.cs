/*
 * Declares managed views of COM dual interfaces so .NET code can drive panel, headline, link and
 * item controls that are implemented natively. Calls go either through the vtable or through
 * IDispatch, using the DispId on each member. Each interface is a ComImport declaration with no
 * managed body. Casting a runtime-callable wrapper to one of these interfaces makes the runtime
 * query the COM object for that interface's Guid, and every call is then forwarded to the native
 * implementation. Object-valued properties come as a set accessor plus a let_ method that share
 * one DispId, matching the type library's put-by-reference and put-by-value entries. CS1591 is
 * silenced because the public members carry no XML documentation, and CS0108 because the derived
 * interfaces redeclare base members without the new modifier.
 */
#pragma warning disable CS1591
#pragma warning disable CS0108

namespace NordeLor {
    /// <summary>
    /// The Guid is the IID requested from the native object when a wrapper is cast to this
    /// interface, and FDual makes every member reachable through the vtable and through
    /// IDispatch::Invoke. For a ComImport interface, declaration order sets vtable slot order, so
    /// inserting, removing or reordering members shifts every later slot and sends calls to a
    /// different native method.
    /// </summary>
    [System.Runtime.InteropServices.ComImport]
    [System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable | System.Runtime.InteropServices.TypeLibTypeFlags.FDual)]
    [System.Runtime.InteropServices.Guid("D5AA2B9B-807C-44C6-9675-8AEA4F2AA60D")]
    public interface IHeadlineGroup : NordeLor.IPanel {
        /// <summary>
        /// The BSTR returned by the native side is converted to a managed string by the marshaler.
        /// DispId 1 is also used by IHeadlineGroup2.Render and IPageItem.Render, so late-bound
        /// callers reach the same member on any of them.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        [System.Runtime.InteropServices.DispId(1)]
        string Render();

        /// <summary>
        /// The command is passed as a COM interface pointer. The set accessor and let_Command both
        /// carry DispId 2, so a late-bound caller reaches the same member either way, while vtable
        /// callers choose between the put-by-reference and put-by-value entries.
        /// </summary>
        CalbeTroPlatformUIInterfaces.ISBDCommand Command {
            // DispId is repeated on each accessor so that reflection over the accessor methods and
            // IDispatch callers agree on the member number.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            [System.Runtime.InteropServices.DispId(2)]
            get; 
            // The In attribute on the value parameter limits marshaling to the direction toward
            // the native object.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(2)]
            [param: System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            set; 
        }
        /// <summary>
        /// SpecialName marks this as the property's Let accessor for languages that support one. In
        /// C# it appears as an ordinary method and has to be called explicitly to use the
        /// put-by-value entry.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(2)]
        [System.Runtime.CompilerServices.SpecialName]
        void let_Command([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] CalbeTroPlatformUIInterfaces.ISBDCommand pVal);

        /// <summary>
        /// The data source is declared as a marshaled interface, so whatever is assigned must be
        /// exposable as a COM interface pointer. DispId 3 is shared by the set accessor and
        /// let_DataSource.
        /// </summary>
        CalbeTroDatasource.CCachedDataReader DataSource {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            [System.Runtime.InteropServices.DispId(3)]
            get; 
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(3)]
            [param: System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            set; 
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(3)]
        [System.Runtime.CompilerServices.SpecialName]
        void let_DataSource([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] CalbeTroDatasource.CCachedDataReader pVal);

        /// <summary>
        /// ControlArea is marshaled as a VARIANT and passed by reference but marked In, so the
        /// declaration only asks for marshaling toward the callee. The result is also a VARIANT: a
        /// VT_EMPTY value arrives as null, and other values arrive as boxed managed values or
        /// wrappers.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
        [System.Runtime.InteropServices.DispId(4)]
        object DrillDown([System.Runtime.InteropServices.In] int DataIndex, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object ControlArea);

        /// <summary>
        /// A 32-bit int needs no MarshalAs and travels unchanged. No range is enforced here, so
        /// zero or negative spans reach the native side as given.
        /// </summary>
        [System.Runtime.InteropServices.DispId(100)]
        int ColumnSpan {
            // The getter carries the same DispId 100 as the property, so vtable and IDispatch
            // access stay aligned.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(100)]
            get; 
            // A value written here goes straight to the native setter, and any check on it happens
            // there.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(100)]
            [param: System.Runtime.InteropServices.In]
            set; 
        }
        /// <summary>
        /// RowSpan follows the same shape as ColumnSpan, with DispId 101.
        /// </summary>
        [System.Runtime.InteropServices.DispId(101)]
        int RowSpan {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(101)]
            get; 
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(101)]
            [param: System.Runtime.InteropServices.In]
            set; 
        }
        /// <summary>
        /// Title and Subtitle take CHeadline objects marshaled as interface pointers. Each has a
        /// set and let_ pair sharing one DispId, 102 for Title and 103 for Subtitle.
        /// </summary>
        NordeLor.CHeadline Title {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            [System.Runtime.InteropServices.DispId(102)]
            get; 
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(102)]
            [param: System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            set; 
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(102)]
        [System.Runtime.CompilerServices.SpecialName]
        void let_Title([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] NordeLor.CHeadline pVal);

        /// <summary>
        /// Subtitle mirrors Title, including the separate let_Subtitle entry for put-by-value
        /// assignment.
        /// </summary>
        NordeLor.CHeadline Subtitle {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            [System.Runtime.InteropServices.DispId(103)]
            get; 
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(103)]
            [param: System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            set; 
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(103)]
        [System.Runtime.CompilerServices.SpecialName]
        void let_Subtitle([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] NordeLor.CHeadline pVal);

        /// <summary>
        /// Visible is typed as the PanelStyle enum, which is marshaled as its underlying integer. A
        /// numeric value cast to PanelStyle therefore reaches the native side even if it matches no
        /// named member.
        /// </summary>
        [System.Runtime.InteropServices.DispId(104)]
        NordeLor.PanelStyle Visible {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(104)]
            get; 
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(104)]
            [param: System.Runtime.InteropServices.In]
            set; 
        }
        /// <summary>
        /// RelatedLink1 and RelatedLink2 each hold an ISBDCommandButton as an interface pointer,
        /// under DispIds 105 and 106; DispId 104 belongs to Visible.
        /// </summary>
        CalbeTroPlatformUIInterfaces.ISBDCommandButton RelatedLink1 {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            [System.Runtime.InteropServices.DispId(105)]
            get; 
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(105)]
            [param: System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            set; 
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(105)]
        [System.Runtime.CompilerServices.SpecialName]
        void let_RelatedLink1([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] CalbeTroPlatformUIInterfaces.ISBDCommandButton pVal);

        /// <summary>
        /// RelatedLink2 has the same shape as RelatedLink1, with its own let_RelatedLink2 entry
        /// under DispId 106.
        /// </summary>
        CalbeTroPlatformUIInterfaces.ISBDCommandButton RelatedLink2 {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            [System.Runtime.InteropServices.DispId(106)]
            get; 
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(106)]
            [param: System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            set; 
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(106)]
        [System.Runtime.CompilerServices.SpecialName]
        void let_RelatedLink2([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] CalbeTroPlatformUIInterfaces.ISBDCommandButton pVal);

        /// <summary>
        /// Headlines has only a getter, so the collection itself cannot be replaced through this
        /// interface. Its contents change only through the returned CHeadlines object.
        /// </summary>
        [System.Runtime.InteropServices.DispId(200)]
        NordeLor.CHeadlines Headlines {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            [System.Runtime.InteropServices.DispId(200)]
            get; 
        }
    }
    /// <summary>
    /// This interface has its own IID, so a cast succeeds only if the native object answers
    /// QueryInterface for it. The redeclared members keep the base DispIds but hide the base
    /// declarations. A call made through this interface uses this interface's vtable slots, and a
    /// call made through IHeadlineGroup uses that interface's slots.
    /// </summary>
    [System.Runtime.InteropServices.ComImport]
    [System.Runtime.InteropServices.Guid("1D31666C-D0FB-45CC-B03D-C5511CEFB139")]
    [System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable | System.Runtime.InteropServices.TypeLibTypeFlags.FDual)]
    public interface IHeadlineGroup2 : NordeLor.IHeadlineGroup {
        /// <summary>
        /// Render is redeclared with DispId 1 and the same BSTR return marshaling as in
        /// IHeadlineGroup.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        [System.Runtime.InteropServices.DispId(1)]
        string Render();
        /// <summary>
        /// Only the let_ forms of the object properties are redeclared here. They keep DispIds 2,
        /// 3, 102, 103, 105 and 106 from the base interface.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(2)]
        [System.Runtime.CompilerServices.SpecialName]
        void let_Command([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] CalbeTroPlatformUIInterfaces.ISBDCommand pVal);
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(3)]
        [System.Runtime.CompilerServices.SpecialName]
        void let_DataSource([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] CalbeTroDatasource.CCachedDataReader pVal);
        /// <summary>
        /// DrillDown keeps the base signature exactly: an int index, an In by-reference VARIANT and
        /// a VARIANT result under DispId 4.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
        [System.Runtime.InteropServices.DispId(4)]
        object DrillDown([System.Runtime.InteropServices.In] int DataIndex, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object ControlArea);
        /// <summary>
        /// let_Title and let_Subtitle follow the same ordering as in IHeadlineGroup, which matters
        /// because slot positions come from declaration order.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(102)]
        [System.Runtime.CompilerServices.SpecialName]
        void let_Title([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] NordeLor.CHeadline pVal);
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(103)]
        [System.Runtime.CompilerServices.SpecialName]
        void let_Subtitle([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] NordeLor.CHeadline pVal);
        /// <summary>
        /// let_RelatedLink1 and let_RelatedLink2 close the interface. Adding members after them
        /// appends new slots instead of moving existing ones.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(105)]
        [System.Runtime.CompilerServices.SpecialName]
        void let_RelatedLink1([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] CalbeTroPlatformUIInterfaces.ISBDCommandButton pVal);
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(106)]
        [System.Runtime.CompilerServices.SpecialName]
        void let_RelatedLink2([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] CalbeTroPlatformUIInterfaces.ISBDCommandButton pVal);
    }
    /// <summary>
    /// No base interface is listed, so as a dual interface it sits directly on IDispatch. Add is
    /// its only member, under DispId 2.
    /// </summary>
    [System.Runtime.InteropServices.ComImport]
    [System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable | System.Runtime.InteropServices.TypeLibTypeFlags.FDual)]
    [System.Runtime.InteropServices.Guid("FB5E4A3F-7B45-4DB9-99CC-AC0F7E9211D9")]
    public interface IHeadlines {
        /// <summary>
        /// The headline is passed as an interface pointer and nothing is returned, so the caller
        /// keeps its own reference. Any handling of null or a repeated headline is decided by the
        /// native collection.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(2)]
        void Add([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] NordeLor.CHeadline Headline);
    }
    /// <summary>
    /// DefaultMember("Name") together with DispId 0 on Name makes Name the default value member.
    /// Late-bound callers that use the object without naming a member, and reflection's
    /// default-member lookup, both resolve to Name.
    /// </summary>
    [System.Runtime.InteropServices.ComImport]
    [System.Reflection.DefaultMember("Name")]
    [System.Runtime.InteropServices.Guid("44016D4A-C63A-439F-BF13-DF2B282329A4")]
    [System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable | System.Runtime.InteropServices.TypeLibTypeFlags.FDual)]
    public interface IHyperlink : NordeLor.ISBDControl {
        /// <summary>
        /// DispId 0 is DISPID_VALUE, which IDispatch uses for an object's default value. The
        /// property is read-only here.
        /// </summary>
        [System.Runtime.InteropServices.DispId(0)]
        string Name {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.InteropServices.DispId(0)]
            get; 
        }
        /// <summary>
        /// The handle is a pointer-sized IntPtr aliased to wireHWND and is passed without
        /// conversion. It is read-only through this interface.
        /// </summary>
        [System.Runtime.InteropServices.ComAliasName("CalbeTroPlatformUIInterfaces.wireHWND")]
        [System.Runtime.InteropServices.DispId(1)]
        System.IntPtr hWnd {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.ComAliasName("CalbeTroPlatformUIInterfaces.wireHWND")]
            [System.Runtime.InteropServices.DispId(1)]
            get; 
        }
        /// <summary>
        /// Application holds an ISBDApplication under DispId 101, with a set accessor and a
        /// let_Application method for the two put forms.
        /// </summary>
        CalbeTroPlatformInterfaces.ISBDApplication Application {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            [System.Runtime.InteropServices.DispId(101)]
            get; 
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(101)]
            [param: System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            set; 
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(101)]
        [System.Runtime.CompilerServices.SpecialName]
        void let_Application([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] CalbeTroPlatformInterfaces.ISBDApplication pVal);

        /// <summary>
        /// Command here is a BSTR string, unlike the ISBDCommand-typed Command on IHeadlineGroup. A
        /// string property has only a put-by-value entry, so it uses a plain set accessor with no
        /// let_ method.
        /// </summary>
        [System.Runtime.InteropServices.DispId(102)]
        string Command {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.InteropServices.DispId(102)]
            get; 
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.InteropServices.DispId(102)]
            set; 
        }
    }
    /// <summary>
    /// IHyperlink2 adds a new IID and redeclares only let_Application under the same DispId 101, so
    /// a put through this interface uses its own vtable slot.
    /// </summary>
    [System.Runtime.InteropServices.ComImport]
    [System.Reflection.DefaultMember("Name")]
    [System.Runtime.InteropServices.Guid("1C517EC4-62B8-429F-ABD7-BC50799DD722")]
    [System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable | System.Runtime.InteropServices.TypeLibTypeFlags.FDual)]
    public interface IHyperlink2 : NordeLor.IHyperlink {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(101)]
        [System.Runtime.CompilerServices.SpecialName]
        void let_Application([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] CalbeTroPlatformInterfaces.ISBDApplication pVal);
    }
    /// <summary>
    /// IItem extends ISBDOption and adds one member. The DefaultMember attribute names Name for
    /// late-bound default access.
    /// </summary>
    [System.Runtime.InteropServices.ComImport]
    [System.Reflection.DefaultMember("Name")]
    [System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable | System.Runtime.InteropServices.TypeLibTypeFlags.FDual)]
    [System.Runtime.InteropServices.Guid("9B34F0C2-CB2C-4AD3-A7E1-A851BEA2966F")]
    public interface IItem : CalbeTroPlatformUIInterfaces.ISBDOption {
        /// <summary>
        /// The attributes object is passed as an interface pointer, and the outcome comes back as a
        /// VARIANT under DispId 8. An empty VARIANT arrives as null.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
        [System.Runtime.InteropServices.DispId(8)]
        object InvokeCommand([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] CalbeTroPlatformInterfaces.ISBDAttributes Attributes);
    }
    /// <summary>
    /// IItems extends ISBDOptions with members under DispIds 2 to 6.
    /// </summary>
    [System.Runtime.InteropServices.ComImport]
    [System.Runtime.InteropServices.Guid("9C0FFB26-56E7-41FC-9CBF-C62061203D94")]
    [System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable | System.Runtime.InteropServices.TypeLibTypeFlags.FDual)]
    public interface IItems : CalbeTroPlatformUIInterfaces.ISBDOptions {
        /// <summary>
        /// Before is an optional VARIANT passed by reference. To omit it from C#, put Type.Missing
        /// in a local variable and pass that by ref; the marshaler sends it as a missing-parameter
        /// VARIANT. The return value is the ISBDOption the native side reports for the added
        /// command.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        [System.Runtime.InteropServices.DispId(2)]
        CalbeTroPlatformUIInterfaces.ISBDOption Add([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] CalbeTroPlatformUIInterfaces.ISBDCommand Command, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Optional, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object Before);
        /// <summary>
        /// Index has no In or Out attribute, so the default by-reference marshaling copies it both
        /// ways and the native side may change the caller's variable.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(3)]
        void Remove([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object Index);
        /// <summary>
        /// Clear takes no arguments and returns nothing.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(4)]
        void Clear();
        /// <summary>
        /// Index is inbound only, while Options is an out parameter filled by the native side. C#
        /// therefore needs no initial value for it, and it carries a second result alongside the
        /// returned option.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        [System.Runtime.InteropServices.DispId(5)]
        CalbeTroPlatformUIInterfaces.ISBDOption Find([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object Index, [System.Runtime.InteropServices.Out, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] out CalbeTroPlatformUIInterfaces.ISBDOptions Options);
        /// <summary>
        /// AddEx inserts an existing ISBDOption instead of adding from a command. It takes the same
        /// optional by-reference Before VARIANT as Add.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(6)]
        void AddEx([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] CalbeTroPlatformUIInterfaces.ISBDOption Option, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Optional, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object Before);
    }
    /// <summary>
    /// ILinkPanel extends ISBDControl with its own IID and declares two members here.
    /// </summary>
    [System.Runtime.InteropServices.ComImport]
    [System.Reflection.DefaultMember("Name")]
    [System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable | System.Runtime.InteropServices.TypeLibTypeFlags.FDual)]
    [System.Runtime.InteropServices.Guid("C4A45A2B-48AF-4064-B620-E2FD395F6AED")]
    public interface ILinkPanel : NordeLor.ISBDControl {
        /// <summary>
        /// let_Application uses DispId 101, the same number IHyperlink uses for its Application
        /// put.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(101)]
        [System.Runtime.CompilerServices.SpecialName]
        void let_Application([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] CalbeTroPlatformInterfaces.ISBDApplication pVal);
        /// <summary>
        /// HInstance is passed as a pointer-sized value without conversion and Resource as a 32-bit
        /// int, both by value under DispId 105.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(105)]
        void LoadImageA([System.Runtime.InteropServices.In] System.IntPtr HInstance, [System.Runtime.InteropServices.In] int Resource);
    }
    /// <summary>
    /// IPageItem declares Render, Command, DataSource and DrillDown with the same DispIds 1 to 4
    /// that IHeadlineGroup uses for them, but it does not inherit from it. An object is castable to
    /// IPageItem only if it answers QueryInterface for this Guid.
    /// </summary>
    [System.Runtime.InteropServices.ComImport]
    [System.Runtime.InteropServices.Guid("5604C66E-A548-4964-9C9C-C7108CBE08F0")]
    [System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable | System.Runtime.InteropServices.TypeLibTypeFlags.FDual)]
    public interface IPageItem {
        /// <summary>
        /// Render returns a BSTR converted to a managed string, under DispId 1.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        [System.Runtime.InteropServices.DispId(1)]
        string Render();
        /// <summary>
        /// Command has the same set and let_Command pair sharing DispId 2 as
        /// IHeadlineGroup.Command.
        /// </summary>
        CalbeTroPlatformUIInterfaces.ISBDCommand Command {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            [System.Runtime.InteropServices.DispId(2)]
            get; 
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(2)]
            [param: System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            set; 
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(2)]
        [System.Runtime.CompilerServices.SpecialName]
        void let_Command([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] CalbeTroPlatformUIInterfaces.ISBDCommand pVal);
        /// <summary>
        /// DataSource mirrors IHeadlineGroup.DataSource, with the set accessor and let_DataSource
        /// sharing DispId 3.
        /// </summary>
        CalbeTroDatasource.CCachedDataReader DataSource {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            [System.Runtime.InteropServices.DispId(3)]
            get; 
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(3)]
            [param: System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            set; 
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(3)]
        [System.Runtime.CompilerServices.SpecialName]
        void let_DataSource([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] CalbeTroDatasource.CCachedDataReader pVal);
        /// <summary>
        /// DrillDown matches the IHeadlineGroup signature: an int index, an inbound by-reference
        /// VARIANT and a VARIANT result under DispId 4.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
        [System.Runtime.InteropServices.DispId(4)]
        object DrillDown([System.Runtime.InteropServices.In] int DataIndex, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object ControlArea);
    }
}
