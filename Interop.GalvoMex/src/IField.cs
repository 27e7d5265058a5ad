/*
 * Declares a dual COM interface for a field object with a value, a default value, named settings,
 * cloning, and copying of settings to another field. Value and DefaultValue appear as get_/set_
 * method pairs that share one DispId, which is how COM property accessors are mapped. In a
 * ComImport interface the declaration order fixes the vtable slots, so members must not be
 * reordered or removed.
 */
namespace GalvoMex {
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    [ComImport()]
    [Guid("F4C557D7-EB8B-4EC7-B4F7-0832CA26A0FE")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    public interface IField {
        
        /// <summary>
        /// UnmanagedType.Struct marshals the object as a COM VARIANT, so the result may be any
        /// VARIANT-compatible type, boxed.
        /// </summary>
        [DispId(4)]
        [SpecialName]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object get_Value();
        
        /// <summary>
        /// Shares DispId 4 with get_Value, making the pair one COM property; the VARIANT is passed
        /// by reference.
        /// </summary>
        [DispId(4)]
        [SpecialName]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void set_Value([In()] [MarshalAs(UnmanagedType.Struct)] ref object pVal);
        
        [DispId(5)]
        [SpecialName]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object get_DefaultValue();
        
        [DispId(5)]
        [SpecialName]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void set_DefaultValue([In()] [MarshalAs(UnmanagedType.Struct)] ref object pVal);
        
        /// <summary>
        /// Reads a setting by name; the setting name goes out as a BSTR and the result comes back
        /// as a VARIANT.
        /// </summary>
        [DispId(11)]
        [return: MarshalAs(UnmanagedType.Struct)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        object GetSetting([In()] [MarshalAs(UnmanagedType.BStr)] string setting);
        
        [DispId(12)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void SetSetting([In()] [MarshalAs(UnmanagedType.BStr)] string setting, [In()] [MarshalAs(UnmanagedType.Struct)] object newVal);
        
        /// <summary>
        /// The recurse flag is passed straight to the COM implementation, which decides how deep
        /// the copy goes.
        /// </summary>
        [DispId(13)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        GalvoMex.CField Clone([In()] bool recurse);
        
        /// <summary>
        /// Copies this field's settings onto destField, which must be a CField.
        /// </summary>
        [DispId(14)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void CopySettingsTo([In()] [MarshalAs(UnmanagedType.Interface)] GalvoMex.CField destField);
    }
}
