// Stand-in for the maker's control library Sage.Common.Controls: plain subclasses of the Windows
// Forms controls, adding only the members the parts use.
using System.ComponentModel;

namespace Sage.Common.Controls
{
    public class ThemedForm : System.Windows.Forms.Form
    {
        public bool UseThemes { get; set; }
    }

    public class Button : System.Windows.Forms.Button { }
    public class Panel : System.Windows.Forms.Panel { }
    public class CheckBox : System.Windows.Forms.CheckBox { }
    public class MaskedTextBox : System.Windows.Forms.MaskedTextBox { }
    public class TabControl : System.Windows.Forms.TabControl { }
    public class TabPage : System.Windows.Forms.TabPage { }

    public class Label : System.Windows.Forms.Label
    {
        public string ToolTip { get; set; }
    }

    public class RadioButton : System.Windows.Forms.RadioButton
    {
        public object Value { get; set; }
    }

    public class LinkLabel : System.Windows.Forms.LinkLabel, ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }
    }
}
