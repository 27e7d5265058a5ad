/*
 * Declares the COM event sink and the enumerations used by the workflow interop. The dispatch
 * interface _IWorkflowEvents carries one event, InfoImageClick, which reports the clicked CItem,
 * and the delegate gives .NET handlers the same signature. Enum values cross COM as integers, so
 * their numbers must stay fixed.
 */
namespace NordeLor {
    using System;
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;
    
    
    /// <summary>
    /// ComVisible(false) keeps this handler type out of the exported COM type information.
    /// </summary>
    [ComVisibleAttribute(false)]
    public delegate void _IWorkflowEvents_InfoImageClickEventHandler([In] [MarshalAs(UnmanagedType.Interface)] CItem Item);
    
    /// <summary>
    /// Events arrive through IDispatch::Invoke keyed by DispId, so DispId 1 must match the event
    /// the component fires.
    /// </summary>
    [ComImport]
    [InterfaceTypeAttribute(ComInterfaceType.InterfaceIsIDispatch)]
    [GuidAttribute("EBDED9A7-36F3-4010-AC91-7E396078CBDB")]
    [TypeLibTypeAttribute(TypeLibTypeFlags.FDispatchable)]
    public interface _IWorkflowEvents {
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1)]
        void InfoImageClick([In] [MarshalAs(UnmanagedType.Interface)] CItem Item);
    }
    
    /// <summary>
    /// Values start at 1, so default(SymbolStyle), which is 0, is not a named member.
    /// </summary>
    [GuidAttribute("9D269E8B-D76B-4DED-95DE-1CB577A32523")]
    public enum SymbolStyle {
        
        _sbd_ss_none = 1,
        
        _sbd_ss_Dot = 2,
        
        _sbd_ss_Box = 3,
        
        _sbd_ss_Tri = 4,
        
        _sbd_ss_Diamond = 5,
        
        _sbd_ss_Star = 6,
        
        _sbd_ss_VertLine = 7,
        
        _sbd_ss_HorizLine = 8,
        
        _sbd_ss_Cross = 9,
        
        _sbd_ss_Circle = 10,
        
        _sbd_ss_Square = 11,
        
        _sbd_ss_InvertTri = 12,
        
        _sbd_ss_DiagCross = 13,
        
        _sbd_ss_OpenTri = 14,
        
        _sbd_ss_OpenDiamond = 15,
        
        _sbd_ss_OpenInvertTri = 16,
    }
    
    [GuidAttribute("8AC23E81-89D7-4937-86C1-A967689957D8")]
    public enum Pattern {
        
        _sbd_p_none = 1,
        
        _sbd_p_Solid = 2,
        
        _sbd_p_LongDash = 3,
        
        _sbd_p_Dotted = 4,
        
        _sbd_p_ShortDash = 5,
        
        _sbd_p_LslDash = 6,
        
        _sbd_p_DashDot = 7,
    }
    
    [GuidAttribute("DAD8295D-FFB7-4C17-AFBE-974C353D615C")]
    public enum RotationType {
        
        _sbd_rt_none = 1,
        
        _sbd_rt_ninety = 2,
        
        _sbd_rt_twohundredseventy = 3,
    }
    
    /// <summary>
    /// This enum starts at 0, so a default value reads as _sbd_ps_Normal.
    /// </summary>
    [GuidAttribute("869681D8-9304-470A-B8A1-3BD39F679543")]
    public enum PanelStyle {
        
        _sbd_ps_Normal = 0,
        
        _sbd_ps_RolledUp = 1,
        
        _sbd_ps_Hidden = 2,
    }
    
    [GuidAttribute("7A0CE52C-A9C5-4E61-8628-B13DA665756D")]
    public enum TableAlignment {
        
        _sbd_tal_Left = 0,
        
        _sbd_tal_Centre = 1,
        
        _sbd_tal_Right = 2,
    }
    
    /// <summary>
    /// Members are distinct powers of two that can be OR-combined: NegativeInBrackets | ShowTotal
    /// is 17. With no [Flags] attribute, ToString prints such a combination as a number.
    /// </summary>
    [GuidAttribute("DA053BB1-981B-4169-BFDF-909F6E1E9645")]
    public enum TableFormatFlags {
        
        _sbd_tff_NegativeInBrackets = 1,
        
        _sbd_tff_Hyperlink = 2,
        
        _sbd_tff_DateOnly = 4,
        
        _sbd_tff_TimeOnly = 8,
        
        _sbd_tff_ShowTotal = 16,
        
        _sbd_tff_NegativeInColor = 32,
    }
    
    /// <summary>
    /// East and west are 1 and 2, and north and south are 16 and 32. Each corner is the sum of two
    /// of these: northeast is 16 + 1 = 17.
    /// </summary>
    [GuidAttribute("A0B627F4-3329-4EE4-968F-A86BFC662B99")]
    public enum LegendStyle {
        
        _sbd_ls_north = 16,
        
        _sbd_ls_south = 32,
        
        _sbd_ls_east = 1,
        
        _sbd_ls_west = 2,
        
        _sbd_ls_northeast = 17,
        
        _sbd_ls_northwest = 18,
        
        _sbd_ls_southeast = 33,
        
        _sbd_ls_southwest = 34,
    }
    
    [GuidAttribute("21AC4FFA-C297-4C7E-949D-C73D15205DB0")]
    public enum ItemStyle {
        
        _sbd_is_Button = 0,
        
        _sbd_is_Terminator = 1,
        
        _sbd_is_StaticCircle = 2,
    }
}
