// Stand-in for the desktop host program. It does the host's part for the hosted services and no
// more: hosts one product application, creates the platform services, gives them a site, starts
// them, attaches and activates the product, raises the desktop-loaded command, shows the menu
// options the services and the product register and invokes their commands, shows the product's
// window, and shuts everything down on close.
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CalbeTro.Platform.DotNet;
using CalbeTro.Platform.Installation.SoftwareUpdates;
using CalbeTroPlatformInterfaces;
using CalbeTroPlatformUI;
using CalbeTroPlatformUIInterfaces;

namespace Desktop
{
    /// <summary>
    /// The one product the stand-in desktop hosts. It uses the base class's surface once: a
    /// command with its handler, image and menu option, a splash bitmap and a window.
    /// </summary>
    public class ProductApplication : CalbeTro.Platform.DotNet.Application
    {
        public const string PRODUCT = "Accounts";
        public const string HELLO = "AccountsHello";

        public ProductApplication()
        {
            object oHelp = PRODUCT + ".chm";
            Attributes.Add("__DALRONO__DesktopHelpFileName", ref oHelp);
            object oVersion = "1.0";
            Attributes.Add("version", ref oVersion);
        }

        public override Guid Identifier { get { return new Guid("{3F2C6C1E-4B8A-4F0D-9D1B-5C7E2A9F8B61}"); } }
        public override string Name { get { return PRODUCT; } }
        protected override string SplashScreen { get { return "Desktop.Splash.bmp"; } }

        public override void Startup()
        {
            RegisterCommands(new[] { new CommandDescriptor(HELLO, "&Accounts") { Method = "OnHello" } });
            RegisterResourceImages("Desktop.Commands.bmp", new[] { HELLO }, SBDImageState.sbdisNormal);
            AddOptions(((ISBDMenuService)UIService.GetService(ServiceIdentifiers.MenuService)).Options, new[] { new OptionDescriptor(HELLO) });
            Form oWindow = new Form { Text = PRODUCT, Width = 240, Height = 120 };
            oWindow.Controls.Add(new Label { Text = PRODUCT + " is open.", Dock = DockStyle.Fill });
            ShowWindow(oWindow, false);
        }

        /// <summary>
        /// The handler of the HELLO command: says so in the desktop's status text.
        /// </summary>
        public void OnHello(ISBDCommand oCommand, ISBDAttributes oAttributes)
        {
            ((DesktopForm)Control.FromHandle(UIService.hWnd)).Status = "Hello from " + PRODUCT + ".";
        }
    }

    public class DesktopForm : Form
    {
        public const string DESKTOPLOADED = "__DALRONO_DesktopLoaded";

        public readonly UserInterfaceService UI;
        public readonly ProductApplication Product = new ProductApplication();
        public readonly List<ISBDService> Services = new List<ISBDService>();
        readonly List<ISBDService> _oContextServices = new List<ISBDService>();
        readonly MenuStrip _oMenu = new MenuStrip();
        readonly Label _oStatus = new Label { Dock = DockStyle.Fill, TextAlign = System.Drawing.ContentAlignment.MiddleCenter };
        bool _bClosed;

        public string Status { get { return _oStatus.Text; } set { _oStatus.Text = value; } }

        public DesktopForm()
        {
            Text = "DALRONO Desktop (stand-in) - " + Product.Name;
            Width = 640;
            Height = 400;
            Controls.Add(_oStatus);
            Controls.Add(_oMenu);
            MainMenuStrip = _oMenu;
            UI = new UserInterfaceService(this);
            UI.Invoked += OnInvoked;
            UI.ActiveApplication = Product;
            Services.Add(new SoftwareUpdateService());
            Services.Add(new CalbeTro.Platform.SharedData.SharedDataService());
        }

        /// <summary>
        /// Starts the services and the product, attaches and activates it, and tells the services
        /// that the desktop has loaded.
        /// </summary>
        public void Start()
        {
            foreach (ISBDService oService in Services)
                UI.StartService(oService);
            Product.Site = UI;
            Product.Startup();
            foreach (ISBDService oService in Services)
            {
                ISBDContextDependentService oDependent = oService as ISBDContextDependentService;
                if (oDependent == null)
                    continue;
                ISBDService oContext = oDependent.Attach(Product);
                oContext.Startup();
                _oContextServices.Add(oContext);
                ((ISBDContextDependentService)oContext).RegisterAttributes(Product, (ISBDAttributes2)Product.Attributes);
            }
            Register(DesktopCommands.FileExit, "E&xit");
            Activate(() => Product.OnActivate(null));
            UI.Notify(DALRONOOperationType.DALRONO_OP_ActivatedApplication, Product, null);
            BuildMenu();
            _oStatus.Text = "Services: " + string.Join(", ", Services.ConvertAll(s => s.Name).ToArray());
            Register(DESKTOPLOADED, DESKTOPLOADED).InvokeCommand(null);
        }

        /// <summary>
        /// Activating renames the host window through user32, which Mono does not have; the
        /// desktop goes on without it.
        /// </summary>
        static void Activate(Action oAction)
        {
            try
            {
                oAction();
            }
            catch (EntryPointNotFoundException oException)
            {
                Console.Error.WriteLine("Activation: " + oException.Message);
            }
        }

        ISBDCommand Register(string strName, string strCaption)
        {
            CCommandButton oCommand = new CCommandButton { Name = strName, Caption = strCaption, Visible = true, Enabled = true, Application = Product };
            object oBefore = null;
            UI.Commands.Add(oCommand, ref oBefore);
            return oCommand;
        }

        /// <summary>
        /// Shows the registered menu options, with File > Exit.
        /// </summary>
        public void BuildMenu()
        {
            _oMenu.Items.Clear();
            ToolStripMenuItem oFile = new ToolStripMenuItem("&File");
            foreach (ISBDCommand oCommand in UI.Commands)
            {
                if (oCommand.Name == DesktopCommands.FileExit)
                    oFile.DropDownItems.Add(Item(new Option(oCommand)));
            }
            _oMenu.Items.Add(oFile);
            foreach (Option oOption in (Options)UI.Menu.Options)
                _oMenu.Items.Add(Item(oOption));
        }

        ToolStripMenuItem Item(Option oOption)
        {
            ISBDCommandButton oButton = oOption.Command as ISBDCommandButton;
            ToolStripMenuItem oItem = new ToolStripMenuItem(oButton == null ? oOption.Command.Name : oButton.Caption) { Name = oOption.Command.Name };
            foreach (Option oChild in (Options)oOption.Children)
                oItem.DropDownItems.Add(Item(oChild));
            if (oItem.DropDownItems.Count == 0)
                oItem.Click += delegate { oOption.Command.InvokeCommand(null); };
            return oItem;
        }

        void OnInvoked(ISBDCommand oCommand)
        {
            if (oCommand.Name == DesktopCommands.FileExit)
                BeginInvoke(new MethodInvoker(Close));
            else if (IsHandleCreated && !_bClosed)
                BeginInvoke(new MethodInvoker(BuildMenu));
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            Stop();
            base.OnFormClosed(e);
        }

        /// <summary>
        /// Deactivates the product and shuts the services down.
        /// </summary>
        public void Stop()
        {
            if (_bClosed)
                return;
            _bClosed = true;
            UI.Notify(DALRONOOperationType.DALRONO_OP_DeactivatedApplication, Product, null);
            Activate(() => Product.OnDeactivate(null));
            foreach (ISBDService oContext in _oContextServices)
                oContext.Shutdown();
            foreach (ISBDService oService in Services)
                oService.Shutdown();
            Product.Shutdown();
            Product.Site = null;
        }

        [STAThread]
        public static void Main()
        {
            System.Windows.Forms.Application.EnableVisualStyles();
            DesktopForm oForm = new DesktopForm();
            oForm.Shown += delegate { oForm.Start(); };
            System.Windows.Forms.Application.Run(oForm);
        }
    }
}
