// Stand-in declarations for the desktop platform's data source type library (CalbeTroDatasource)
// and Microsoft's XML library (MSXML2): the types the interop libraries 001 and 002 name.
using System.Runtime.InteropServices;

namespace CalbeTroDatasource
{
    [ComImport, Guid("B1A4D3C2-5E6F-4A7B-8C9D-0E1F2A3B4C5D")]
    public interface IDataSource { }

    [ComImport, Guid("C2B5E4D3-6F70-4B8C-9DAE-1F203B4C5D6E")]
    public interface IDataReader { }

    [ComImport, Guid("C2B5E4D3-6F70-4B8C-9DAE-1F203B4C5D6E")]
    public interface CCachedDataReader : IDataReader { }
}

namespace MSXML2
{
    [ComImport, Guid("2933BF95-7B36-11D2-B20E-00C04F983E60")]
    public interface IXMLDOMDocument2 { }
}
