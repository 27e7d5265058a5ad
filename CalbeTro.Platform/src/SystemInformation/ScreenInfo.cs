/*
 * Reports the primary monitor size, the monitor count and the virtual screen bounds, read afresh
 * from Windows Forms SystemInformation on each call, under the name "Screen".
 */
using System.Windows.Forms;

namespace CalbeTro.Platform.SystemInformation
{
    public class ScreenInfo : InfoSupplier, IInfoSupplier
    {
        [System.ComponentModel.Category("Screen")]
        public string Resolution
        {
            // Size.ToString gives text such as "{Width=1920, Height=1080}".
            get { return System.Windows.Forms.SystemInformation.PrimaryMonitorSize.ToString(); }
        }

        [System.ComponentModel.Category("Screen")]
        public int MonitorCount
        {
            get { return System.Windows.Forms.SystemInformation.MonitorCount; }
        }

        [System.ComponentModel.Category("Screen")]
        public string VirtualScreenSize
        {
            // Covers all monitors; Rectangle.ToString gives text in the form
            // "{X=0,Y=0,Width=…,Height=…}".
            get { return System.Windows.Forms.SystemInformation.VirtualScreen.ToString(); }
        }

        public override string Name
        {
            get { return "Screen"; }
        }
    }
}
