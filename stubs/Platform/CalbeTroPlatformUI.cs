// Stand-in for the desktop platform's COM library CalbeTroPlatformUI: the service collection and
// the command classes that 006 creates. A command is invoked through the host that registered it
// (Invoker), else through its application.
using System;
using System.Collections;
using CalbeTroPlatformInterfaces;
using CalbeTroPlatformUIInterfaces;

namespace CalbeTroPlatformUI
{
    public class Services
    {
        readonly Hashtable _oMap = new Hashtable();

        public object get_Item(ref object Index)
        {
            return _oMap[Index];
        }

        public void Add(ISBDService Service)
        {
            _oMap[Service.Identifier] = Service;
        }
    }

    public class SimpleAttributes : ISBDAttributes2
    {
        readonly Hashtable _oMap = new Hashtable();
        public object this[string Name] { get { return _oMap[Name]; } }
        public int Count { get { return _oMap.Count; } }
        public void Remove(string Name) { _oMap.Remove(Name); }
        public void Clear() { _oMap.Clear(); }
        public void Add(string Name, ref object Value) { _oMap[Name] = Value; }
        public IEnumerator GetEnumerator() { return _oMap.GetEnumerator(); }
        public string[] Keys { get { var k = new string[_oMap.Count]; _oMap.Keys.CopyTo(k, 0); return k; } }
    }

    public class CCommand : ISBDCommand2
    {
        public Func<ISBDCommand, object, object> Invoker;
        readonly SimpleAttributes _oAttributes = new SimpleAttributes();
        public string Name { get; set; }
        public ISBDApplication Application { get; set; }
        public bool Visible { get; set; }
        public bool Enabled { get; set; }
        public int HotKey { get; set; }
        public int HelpContext { get; set; }
        public ISBDAttributes Attributes { get { return _oAttributes; } }

        public object InvokeCommand(object Attributes)
        {
            if (Invoker != null)
                return Invoker(this, Attributes);
            return Application == null ? null : Application.InvokeCommand(this, Attributes as ISBDAttributes);
        }
    }

    public class CCommandButton : CCommand, ISBDCommandButton
    {
        public string Caption { get; set; }
        public string ToolTip { get; set; }
    }

    public class CCommandButtonPopup : CCommandButton { }

    public class CCommandImage : CCommand { }

    public class CCommandLabel : CCommand, ISBDCommandLabel
    {
        public string Caption { get; set; }
        public uint ForeColor { get; set; }
        public uint BackColor { get; set; }
        public SBDLabelAlignment Alignment { get; set; }
    }

    public class CCommandProgressBar : CCommand, ISBDCommandProgressBar
    {
        public int Max { get; set; }
        public int Current { get; set; }
        public ISBDCommand CancelCommand { get; set; }
    }

    public class CCommandWebLinkUrl : CCommandButton, ISBDCommandWebLinkUrl
    {
        public string Target { get; set; }
        public int Style { get; set; }
    }

    public class CCommandWebLinkUrlFile : CCommandWebLinkUrl { }

    public class CCommandWebLinkDownload : CCommandButton, ISBDCommandWebLinkDownload
    {
        public string Target { get; set; }
        public string Destination { get; set; }
    }

    public class CCommandCustomControl : CCommand, ISBDCommandCustomControl
    {
        public object Factory { get; set; }
    }
}
