/*
 * Declares a COM-visible interface, fixed by GUID, exposing one GCCollect method.
 */
using System;
using System.Runtime.InteropServices;

namespace CalbeTro.Platform.DotNet
{
    [Guid("DC96BC72-4FB0-496a-B409-E27EC7C8B754"), ComVisible(true)]
    public interface IDotNetHelper
    {
        void GCCollect();
    }


}
