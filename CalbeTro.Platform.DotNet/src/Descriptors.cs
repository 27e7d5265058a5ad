namespace CalbeTro.Platform.DotNet
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using CalbeTroPlatformInterfaces;
    using CalbeTroPlatformUIInterfaces;

    /// <summary>
    /// Describes a command to be registered with the user interface service
    /// </summary>
    public class CommandDescriptor
    {
        public SBDCommandType Type = SBDCommandType.sbdctButton;
        public string Name;
        public string Caption;
        public string ToolTip;
        public bool Visible = true;
        public bool Enabled = true;
        public int HotKey;
        public int HelpContext;
        public int Max;
        public string CancelCommand;
        public string Target;
        public int Style;
        public string Destination;
        public object CustomControlFactory;
        public string Method;

        public CommandDescriptor(string name, string caption)
        {
            Name = name;
            Caption = caption;
            ToolTip = caption;
        }
    }

    /// <summary>
    /// Describes an option of a menu, toolbar or shortcut bar; -1 keeps the host's default size
    /// </summary>
    public class OptionDescriptor
    {
        public string Command;
        public bool BeginGroup;
        public int Width = -1;
        public int Height = -1;
        public OptionDescriptor[] Children;

        public OptionDescriptor(string command)
        {
            Command = command;
        }
    }

    /// <summary>
    /// Names of the commands the desktop itself registers
    /// </summary>
    public struct DesktopCommands
    {
        public const string CommonOptions = "CommonOptions";
        public const string FileExit = "FileExit";
    }

    public struct Win32Message
    {
        public const int WM_KEYDOWN = 0x100;
    }

    /// <summary>
    /// A window handed to the window manager service
    /// </summary>
    public class WindowWrapper : IWin32Window
    {
        ISBDWindowManagerService _oService;
        IWin32Window _oWindow;

        public WindowWrapper(ISBDWindowManagerService service, IWin32Window window)
        {
            _oService = service;
            _oWindow = window;
        }

        public IntPtr Handle
        {
            get { return _oWindow.Handle; }
        }
    }

    /// <summary>
    /// A bitmap held in the attributes, such as the splash screen
    /// </summary>
    public class ImageWrapper
    {
        Bitmap _oBitmap;

        public ImageWrapper(Bitmap bitmap)
        {
            _oBitmap = bitmap;
        }
    }

    /// <summary>
    /// The application's own user interface service, registered by every application
    /// </summary>
    public class ApplicationUserInterfaceService : ISBDService
    {
        Application _oApplication;

        public ApplicationUserInterfaceService(Application application)
        {
            _oApplication = application;
        }

        public Guid Identifier
        {
            get { return ServiceIdentifiers.ApplicationUserInterfaceService; }
        }

        public string Name
        {
            get { return _oApplication.Name; }
        }

        public ISBDServiceSite Site { get; set; }

        public void Startup()
        {
        }

        public void Shutdown()
        {
        }
    }

    public abstract partial class Application
    {
        /// <summary>
        /// Returns the command of that name from the user interface service, or null
        /// </summary>
        protected ISBDCommand GetCommand(string name)
        {
            foreach (ISBDCommand command in UIService.Commands)
            {
                if (command.Name == name)
                    return command;
            }
            return null;
        }
    }
}
