// Stand-in for the desktop host's user interface services: the command collection, the menu's
// option tree, the image service and the window manager. They record what the hosted services
// register and show the windows they are handed; a command is invoked through the host, which
// passes it to every operation notify sink and its application.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using CalbeTro.Platform.DotNet;
using CalbeTroPlatformInterfaces;
using CalbeTroPlatformUI;
using CalbeTroPlatformUIInterfaces;

namespace Desktop
{
    public class Option : ISBDOption
    {
        public Option(ISBDCommand oCommand) { Command = oCommand; Children = new Options(); Width = -1; Height = -1; }
        public ISBDCommand Command { get; private set; }
        public bool BeginGroup { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
        public ISBDOptions Children { get; private set; }
    }

    public class Options : ISBDOptions, IEnumerable<Option>
    {
        readonly List<Option> _oItems = new List<Option>();

        public ISBDOption Add(ISBDCommand Command, ref object Before)
        {
            Option oOption = new Option(Command);
            AddEx(oOption, ref Before);
            return oOption;
        }

        public void AddEx(ISBDOption Option, ref object Before)
        {
            ISBDOptions oParent;
            ISBDOption oBefore = Before == null ? null : Find(ref Before, out oParent);
            int iIndex = _oItems.IndexOf(oBefore as Option);
            _oItems.Insert(iIndex < 0 ? _oItems.Count : iIndex, (Option)Option);
        }

        public void Clear() { _oItems.Clear(); }

        /// <summary>
        /// Removes the option that Find gives for Index from the collection that holds it.
        /// </summary>
        public void Remove(ref object Index)
        {
            ISBDOptions oParent;
            ISBDOption oOption = Find(ref Index, out oParent);
            if (oOption != null)
                ((Options)oParent)._oItems.Remove((Option)oOption);
        }

        /// <summary>
        /// Finds the option of the command named by Index (or at that position) anywhere in the
        /// tree, and the collection that holds it; null when there is none.
        /// </summary>
        public ISBDOption Find(ref object Index, out ISBDOptions Options)
        {
            Options = null;
            if (Index is int)
            {
                Options = this;
                return (int)Index < _oItems.Count ? _oItems[(int)Index] : null;
            }
            foreach (Option oOption in _oItems)
            {
                if (oOption.Command.Name == (string)Index)
                {
                    Options = this;
                    return oOption;
                }
                ISBDOption oFound = oOption.Children.Find(ref Index, out Options);
                if (oFound != null)
                    return oFound;
            }
            return null;
        }

        public IEnumerator<Option> GetEnumerator() { return _oItems.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return _oItems.GetEnumerator(); }
    }

    public class Commands : ISBDCommands
    {
        readonly List<ISBDCommand> _oItems = new List<ISBDCommand>();
        readonly UserInterfaceService _oHost;

        public Commands(UserInterfaceService oHost) { _oHost = oHost; }

        public void Add(ISBDCommand Command, ref object Before)
        {
            if (Command.Application == null)
                Command.Application = _oHost.ActiveApplication;
            CCommand oCommand = Command as CCommand;
            if (oCommand != null)
                oCommand.Invoker = _oHost.Invoke;
            _oItems.Add(Command);
        }

        public IEnumerator GetEnumerator() { return _oItems.GetEnumerator(); }
    }

    public class MenuService : ISBDMenuService
    {
        public MenuService() { Options = new Options(); }
        public ISBDOptions Options { get; private set; }
        public Guid Identifier { get { return ServiceIdentifiers.MenuService; } }
        public string Name { get { return "Menu Service"; } }
        public ISBDServiceSite Site { get; set; }
        public void Startup() { }
        public void Shutdown() { }
    }

    public class ImageService : ISBDImageService
    {
        /// <summary>The commands that have an image, with the image's size.</summary>
        public readonly Dictionary<string, string> Images = new Dictionary<string, string>();
        public Guid Identifier { get { return ServiceIdentifiers.ImageService; } }
        public string Name { get { return "Image Service"; } }
        public ISBDServiceSite Site { get; set; }
        public void Startup() { }
        public void Shutdown() { }

        public void LoadFromStream(IStream Stream, string[] Commands, int Width, int Height, SBDImageState State)
        {
            foreach (string strCommand in Commands)
                Images[strCommand] = Width + "x" + Height;
        }

        public void LoadFromStream(IStream Stream, string[] Commands, int Width, int Height, DALRONOImageState State)
        {
            LoadFromStream(Stream, Commands, Width, Height, SBDImageState.sbdisNormal);
        }
    }

    /// <summary>
    /// Shows each window it is handed, owned by the desktop.
    /// </summary>
    public class WindowManagerService : ISBDWindowManagerService, ISBDWindows
    {
        readonly Control _oDesktop;

        public WindowManagerService(Control oDesktop) { _oDesktop = oDesktop; }
        public ISBDWindows Windows { get { return this; } }
        public Guid Identifier { get { return ServiceIdentifiers.WindowManagerService; } }
        public string Name { get { return "Window Manager Service"; } }
        public ISBDServiceSite Site { get; set; }
        public void Startup() { }
        public void Shutdown() { }

        public void Add(object Window, SBDWindowType Type, ref object Options)
        {
            ((Form)Control.FromHandle(((IWin32Window)Window).Handle)).Show(_oDesktop);
        }

        public void Add(object Window, DALRONOWindowType Type, ref object Options)
        {
            Add(Window, SBDWindowType.sbdwtDockable, ref Options);
        }
    }

    /// <summary>
    /// The host's user interface service, also its site: it serves the platform services by their
    /// identifiers and tells the operation notify sinks of every operation.
    /// </summary>
    public class UserInterfaceService : ISBDUserInterfaceService, ISBDSupportsOperationNotify, ISBDServiceSite, ISBDApplicationSite
    {
        readonly List<ISBDOperationNotify> _oSinks = new List<ISBDOperationNotify>();
        readonly Dictionary<Guid, ISBDService> _oServices = new Dictionary<Guid, ISBDService>();
        readonly Control _oWindow;

        public readonly MenuService Menu = new MenuService();
        public readonly ImageService Images = new ImageService();
        public event Action<ISBDCommand> Invoked;

        public UserInterfaceService(Control oWindow)
        {
            _oWindow = oWindow;
            Commands = new Commands(this);
            AddService(this);
            AddService(Menu);
            AddService(Images);
            AddService(new WindowManagerService(oWindow));
        }

        public ISBDApplication ActiveApplication { get; set; }
        public ISBDCommands Commands { get; private set; }
        public IntPtr hWnd { get { return _oWindow.Handle; } }
        public Guid Identifier { get { return ServiceIdentifiers.UserInterfaceService; } }
        public string Name { get { return "User Interface Service"; } }
        public ISBDServiceSite Site { get; set; }
        public void Startup() { }
        public void Shutdown() { }

        public void AddService(ISBDService oService)
        {
            _oServices[oService.Identifier] = oService;
        }

        /// <summary>
        /// Serves a platform service by its identifier, sites it here and starts it.
        /// </summary>
        public void StartService(ISBDService oService)
        {
            AddService(oService);
            oService.Site = this;
            oService.Startup();
        }

        public ISBDService GetService(Guid Identifier)
        {
            ISBDService oService;
            return _oServices.TryGetValue(Identifier, out oService) ? oService : null;
        }

        public void Add(ISBDOperationNotify Notify)
        {
            if (!_oSinks.Contains(Notify))
                _oSinks.Add(Notify);
        }

        public void Remove(ISBDOperationNotify Notify)
        {
            _oSinks.Remove(Notify);
        }

        public void Notify(DALRONOOperationType oType, object oSource, ISBDAttributes oArguments)
        {
            // Each sink sits behind a COM boundary: its failure comes back to the host as an error
            // code, which the host reports, and the other sinks are still told.
            foreach (ISBDOperationNotify oSink in _oSinks.ToArray())
            {
                try
                {
                    oSink.OnOperationInvoked(oType, oSource, oArguments);
                }
                catch (Exception oException)
                {
                    Console.Error.WriteLine(oSink.GetType().Name + " failed on " + oType + ": " + oException);
                }
            }
        }

        public object Invoke(ISBDCommand oCommand, object oAttributes)
        {
            Notify(DALRONOOperationType.DALRONO_OP_InvokeCommand, oCommand, oAttributes as ISBDAttributes);
            if (Invoked != null)
                Invoked(oCommand);
            return oCommand.Application == null ? null : oCommand.Application.InvokeCommand(oCommand, oAttributes as ISBDAttributes);
        }
    }
}
