// Declarations of the import engine's COM types that the other files name: the error and data
// sink interfaces and the co-class interfaces.
namespace GalvoMex {
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Declares no members, so managed code can hold, pass and cast an error object through this
    /// type but cannot call anything on it.
    /// </summary>
    [ComImport()]
    [Guid("6A2F3D27-F53F-418B-94AB-F6EF7FCFF839")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    public interface IError {
    }

    [ComImport()]
    [Guid("84F34E30-0AE6-4D30-9E43-70A5B0DA424F")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    public interface IDataSink {
    }

    /// <summary>
    /// Adds no members to IField. Casting a COM object to CField queries it for this interface ID,
    /// and the callable members are those of IField.
    /// </summary>
    [ComImport()]
    [Guid("F4C557D7-EB8B-4EC7-B4F7-0832CA26A0FE")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    public interface CField : GalvoMex.IField {
    }

    [ComImport()]
    [Guid("F9BECA15-BFB7-4A99-B014-FB0A4D0190D2")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    public interface CFields : GalvoMex.IFields {
    }

    /// <summary>
    /// Unlike its neighbours, CRecord inherits nothing, so a CRecord reference exposes no members
    /// at all.
    /// </summary>
    [ComImport()]
    [Guid("CC825121-0525-4D56-AA9D-EABB6A6296DD")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    public interface CRecord {
    }

    [ComImport()]
    [Guid("60B871FF-E084-4135-A1E9-AA0706E89827")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    public interface CRecords : GalvoMex.IRecords {
    }

    [ComImport()]
    [Guid("F34A057F-666B-4D28-A8BB-D06E200B19C7")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    public interface CErrors : GalvoMex.IErrors {
    }

    /// <summary>
    /// CCSVDataSource has no members and no CoClass attribute, so it cannot be created with new and
    /// must come from the engine.
    /// </summary>
    [ComImport()]
    [Guid("08218980-1A0E-4A4B-9E7B-96EF4873419E")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    public interface CCSVDataSource {
    }
}
