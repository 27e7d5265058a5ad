/*
 * Describes a COM picture object to managed callers; as an IUnknown-based interface its members
 * fill vtable slots in declaration order, so reordering or inserting members misaligns later
 * calls.
 */
using System;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Security.Permissions;
using CalbeTroPlatformUIInterfaces;

namespace CalbeTro.Platform.DotNet
{
    [Guid("7BF80980-BF32-101A-8BBB-00AA00300CAB")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComVisible(true)]
    public interface IPicture
    {
        IntPtr Handle { get; }

        /// <summary>
        /// The palette handle is read through a ref argument; set_hPal below writes it.
        /// </summary>
        void  get_hPal(ref IntPtr hPal);
        
        short Type { get; }

        int Width{ get; }
        
        int Height { get; }

        void Render(IntPtr hDC, int x, int y, int cx, int cy, int xSrc, int ySrc, int cxSrc, int cySrc, ref Rectangle bounds);
        
        void set_hPal(IntPtr hPal);
        
        IntPtr CurDC { get; }

        void SelectPicture(IntPtr hDC, out IntPtr hDCOut, out IntPtr hBmpOut);

        int KeepOriginalFormat { get; set; }

        void PictureChanged();

        int SaveAsFile(IStream hStream, int saveMemCopy);

        int Attributes { get; }
    }
}
