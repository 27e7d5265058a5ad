namespace CalbeTro.Platform.DotNet
{
	using System;
	using System.Drawing;
    using System.Drawing.Imaging;
    using System.Windows.Forms;
	using System.IO;
	using System.Runtime.InteropServices;
	using CalbeTroCommon;
	using CalbeTroPlatformInterfaces;
	using CalbeTroPlatformUIInterfaces; 
	using CalbeTroPlatformUI;
	using System.Security.Permissions;

    /// <summary>
    /// The base class for all business desktop components
    /// </summary>
    public abstract partial class Application : ISBDApplication, ISBDApplicationUpdateDetailsService
    {
        string          _strMessage;
        ISBDApplicationSite _oSite;
        ISBDServiceSite _oServiceSite;
        Services        _oInternalServices;
        Attributes      _oAttributes;
        bool            _bActive;
        string          _strTitle;
        
        /// <summary>
        /// Unique identifier
        /// </summary>
        public abstract Guid Identifier
        {
            get;
        }
        /// <summary>
        /// The name of the component
        /// </summary>
        public abstract string Name
        {
            get;
        }

        /// <summary>
        /// Creates a new instance of the application
        /// </summary>
        public Application()
        {
            // Both collections must exist before RegisterService and WindowTitle run below.
            _oInternalServices = new Services();
            _oAttributes = new Attributes();

            // set the window title
            WindowTitle = Name;

            // default services
            RegisterService(new ApplicationUserInterfaceService(this));
            
            // check for a splash screen
            if (this.SplashScreen != null)
            {
                try
                {
                    // The virtual SplashScreen is read from the base constructor, so an override
                    // runs before the derived constructor; it must not depend on derived fields.
                    LoadSplashScreen(SplashScreen);
                }
                catch (ArgumentOutOfRangeException exc)
                {
                    // Only a bad resource name or a non-bitmap image is caught here; any other
                    // exception escapes the constructor.
                    _strMessage = "CalbeTro.Platform.DotNet.Application: ArgumentOutOfRangeException from LoadSplashScreen, Exception: " + exc.Message;
                    ExceptionLogger.LogError(_strMessage);

                    DALRONOLogger.Log(LogLevel.sbdllError, _strMessage);
                }
            }
        }
        
        
        /// <summary>
        /// A collection of untyped attributes
        /// </summary>
        public ISBDAttributes Attributes
        {
            get
            {
                return _oAttributes;
            }
        }
        /// <summary>
        /// Notifies the component that it is to shutdown
        /// </summary>
        public virtual void Shutdown()
        {
		}
        /// <summary>
        /// Called when the component has been shut down to cleanup memory
        /// </summary>
        private void Cleanup()
        {
			// collect garbage
			System.GC.Collect();
			// Collecting, waiting for finalizers, then collecting again also frees objects that
			// were only kept alive by pending finalizers.
			System.GC.WaitForPendingFinalizers();
			System.GC.Collect();
		}

        /// <summary>
        /// Notifies the component that it is to startup
        /// </summary>
        public virtual void Startup()
        {            
        }

        /// <summary>
        /// Called by the user interface component host to return an individual service.
        /// </summary>
        /// <param name="Identifier"></param>
        /// <returns></returns>
        public ISBDService GetService(Guid Identifier)
        {
            object objId = Identifier;
            // Locally registered services take precedence over those from the host site.
            ISBDService pService = (ISBDService) _oInternalServices.get_Item(ref objId);

            // return the service
            if (pService != null)
                return pService;

            try
            {
                // otherwise call the application site
                if (_oSite != null)
                {
                    // ArgumentException from the site means it has no such service; it is logged
                    // and then turned into our own ArgumentException below.
                    pService = _oSite.GetService(Identifier);
                }
            }
            catch (ArgumentException exc)
            {
                _strMessage = "CalbeTro.Platform.DotNet.Application.GetService: _oSite.GetService, Exception: " + exc.Message;
                ExceptionLogger.LogError( _strMessage );
                
                DALRONOLogger.Log(LogLevel.sbdllError, _strMessage);
            }
            // if no service found then throw an exception at the host
            if (pService == null)
                throw new ArgumentException();

            return pService;
        }

        /// <summary>
        /// Set Site to null to indicate that this component has been unloaded
        /// </summary>
        public ISBDApplicationSite Site
        {
            set
            {
                // Cleanup runs only on a change to null, so setting null twice does not collect
                // twice.
                if (_oSite != value)
                {
                    _oSite = value;
                    if (_oSite == null)
                    {
                        // free dot net context
                        Cleanup();                        
                    }
                }
            }
            get
            {
                return _oSite;
            }
        }
        /// <summary>
        /// Registers a service
        /// </summary>
        /// <param name="service"></param>
        protected void RegisterService(ISBDService service)
        {
            _oInternalServices.Add(service);
        }
        /// <summary>
        /// A collection of commands to be registered with the user interface service host
        /// </summary>
        /// <param name="commands"></param>
        protected void RegisterCommands(CommandDescriptor[] commands)
        {
            // A descriptor of an unknown command type is skipped; the later ones are still
            // registered.
            foreach (CommandDescriptor descriptor in commands)
            {
                ISBDCommand pSBDCommand = null;
                switch (descriptor.Type)
                {
                    case SBDCommandType.sbdctButton:
                        pSBDCommand = new CCommandButton() as ISBDCommand;
                        break;
                    case SBDCommandType.sbdctDropdownButton:
                        pSBDCommand = new CCommandButtonPopup() as ISBDCommand;
                        break;
                    case SBDCommandType.sbdctLabel:
                        pSBDCommand = new CCommandLabel() as ISBDCommand;
                        break;
                    case SBDCommandType.sbdctImage:
                        pSBDCommand = new CCommandImage() as ISBDCommand;
                        break;
                    case SBDCommandType.sbdctProgressBar:
                        pSBDCommand = new CCommandProgressBar() as ISBDCommand;
                        break;
                    case SBDCommandType.sbdctWebLinkUrl:
                    case SBDCommandType.sbdctWebLinkMailto:
                        pSBDCommand = new CCommandWebLinkUrl() as ISBDCommand;
                        break;
                    case SBDCommandType.sbdctWebLinkDownload:
                        pSBDCommand = new CCommandWebLinkDownload() as ISBDCommand;
                        break;
                    case SBDCommandType.sbdctWebLinkUrlFile:
                    case SBDCommandType.sbdctWebLinkMailtoFile:
                        pSBDCommand = new CCommandWebLinkUrlFile() as ISBDCommand;
                        break;
                    case SBDCommandType.sbdctCustomControl:
                        pSBDCommand = new CCommandCustomControl() as ISBDCommand;
                        break;
                    default:
                        continue;
                }

                ((ISBDCommand2)pSBDCommand).Name = descriptor.Name;                
                pSBDCommand.Application          = this;
                pSBDCommand.Visible              = descriptor.Visible;
                pSBDCommand.Enabled              = descriptor.Enabled;                
                pSBDCommand.HotKey               = descriptor.HotKey;
                pSBDCommand.HelpContext          = descriptor.HelpContext;

                // Capabilities are tested by interface, so one command may take values from
                // several of these blocks.
                if (pSBDCommand is ISBDCommandButton)
                {
                    ((ISBDCommandButton)pSBDCommand).Caption  = descriptor.Caption;
                    ((ISBDCommandButton)pSBDCommand).ToolTip  = descriptor.ToolTip;
                }

                if (pSBDCommand is ISBDCommandLabel)
                {
                    ((ISBDCommandLabel)pSBDCommand).Caption    = descriptor.Caption;
                    ((ISBDCommandLabel)pSBDCommand).ForeColor  = 0;
                    ((ISBDCommandLabel)pSBDCommand).BackColor  = (UInt32)(Color.FromArgb(-1).ToArgb());
                    ((ISBDCommandLabel)pSBDCommand).Alignment  = SBDLabelAlignment.sbdlbaLeft;
                }

                if (pSBDCommand is ISBDCommandProgressBar)
                {
                    ((ISBDCommandProgressBar)pSBDCommand).Max      = descriptor.Max;
                    ((ISBDCommandProgressBar)pSBDCommand).Current  = 0;

                    // This lookup is unused, but it throws if the UI service cannot be found.
                    ISBDUserInterfaceService service = (ISBDUserInterfaceService)GetService(ServiceIdentifiers.UserInterfaceService);
                    string strName = descriptor.CancelCommand;
                    ((ISBDCommandProgressBar)pSBDCommand).CancelCommand = GetCommand(strName);
                }

                if (pSBDCommand is ISBDCommandWebLink)
                {
                    ((ISBDCommandWebLink)pSBDCommand).Target = descriptor.Target;
                }

                if (pSBDCommand is ISBDCommandWebLinkUrl)
                {
                    ((ISBDCommandWebLinkUrl)pSBDCommand).Style = descriptor.Style;
                }

                if (pSBDCommand is ISBDCommandWebLinkDownload)
                {
                    ((ISBDCommandWebLinkDownload)pSBDCommand).Destination = descriptor.Destination;
                }

                if (pSBDCommand is ISBDCommandCustomControl)
                {
                    if (descriptor.CustomControlFactory != null)
                    {
                        ((ISBDCommandCustomControl)pSBDCommand).Factory = descriptor.CustomControlFactory;
                    }
                }

                if (descriptor.Method != null)
                {
                    // The handler must be a public instance method that takes (ISBDCommand,
                    // ISBDAttributes); if no method matches, nothing is recorded and InvokeCommand
                    // returns null.
                    System.Reflection.MethodInfo info = this.GetType().GetMethod(descriptor.Method, new Type[] {typeof(ISBDCommand), typeof(ISBDAttributes)});
                    if (info != null)
                    {
                        object objInfo = info;
                        // This key is the one InvokeCommand reads to find the handler, so the two
                        // strings must stay identical.
                        pSBDCommand.Attributes.Add("{AB3042BE-2AEE-437e-B5A6-8501861BE1ED}", ref objInfo);
                    }
                }
                object objDummy = null;
                UIService.Commands.Add(pSBDCommand, ref objDummy);
            }
        }

        /// <summary>
        /// A collection of options for inclusion in a menu, toolbar, or shortcut bar button
        /// </summary>
        /// <param name="collection"></param>
        /// <param name="options"></param>
        protected void AddOptions(ISBDOptions collection, OptionDescriptor[] options)
        {
            foreach (OptionDescriptor descriptor in options)
            {
                // Options whose command is not found are skipped, along with their children.
                ISBDCommand pISBDCommand = this.GetCommand(descriptor.Command);
                if (pISBDCommand != null)
                {
                    object objDummy = null;
                    ISBDOption pSBDOption = collection.Add(pISBDCommand, ref objDummy);
                    if (descriptor.BeginGroup)
                        pSBDOption.BeginGroup = true;
                    // -1 means keep the host's default size.
                    if (descriptor.Width != -1)
                        pSBDOption.Width = descriptor.Width;
                    if (descriptor.Height != -1)
                        pSBDOption.Height = descriptor.Height;

                    if (descriptor.Children != null)
                        AddOptions(pSBDOption.Children, descriptor.Children);
                }
            }
        }

        /// <summary>
        /// Creates and registers a new window with the window manager service
        /// </summary>
        /// <param name="form"></param>
        /// <param name="hosted"></param>
        protected void ShowWindow(IWin32Window form, bool hosted)
        {
            ISBDWindowManagerService service = (ISBDWindowManagerService)UIService.GetService(ServiceIdentifiers.WindowManagerService);
            
            WindowWrapper wrapper = new WindowWrapper(service, form);
            
            object objDummy = null;
            service.Windows.Add(wrapper, hosted ? SBDWindowType.sbdwtHosted : SBDWindowType.sbdwtDockable, ref objDummy);
        }

		/// <summary>
		/// Returns the resource name of a splash screen bitmap, the resource name should be the fully qualified resource
        /// name e.g. "Company.Product.ExampleApp.Splash.bmp"
		/// </summary>
		protected virtual string SplashScreen
		{
			get
			{
				return null;
			}
		}
        /// <summary>
        /// Loads a splash screen from a manifest resource
        /// </summary>
        /// <param name="resource"></param>
        private void LoadSplashScreen(string resource)
        {
            // The resource is looked up in the derived type's assembly, not in this library.
            Stream stream = this.GetType().Assembly.GetManifestResourceStream(resource);
            if (stream == null)
            {
                throw new ArgumentOutOfRangeException("resource", "Resource name must be fully qualified name of an embedded resource, e.g. \"Company.Product.ApplicationName.ResourceName.bmp\", in the assembly " + this.GetType().Assembly.Location);
            }

			try
			{
				Image image = Image.FromStream(stream);
				if (!(image is Bitmap))
				{
					throw new ArgumentOutOfRangeException( "resource", "Resource must contain a valid bitmap image" );
				}

                // The wrapper stored in Attributes keeps using the bitmap after the stream is
                // closed below, so it gets a copy that does not depend on the stream.
                object objDummy = new ImageWrapper(new Bitmap(image)); 
                image.Dispose();
                Attributes.Add("SplashScreen", ref objDummy);

			}
			finally
			{
				stream.Close();
			}
        }

		/// <summary>
		/// Registers images for a strip of commands.  The image strip consists of 1 command per square frame
		/// </summary>
		/// <param name="filename"></param>
		/// <param name="commands"></param>
		protected void RegisterImages(string filename, string[] commands, SBDImageState state)
		{
            using (FileStream stream = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                RegisterImages(stream, commands, state);
            }
		}

		/// <summary>
		/// Registers images for a strip of commands.  The image strip consists of 1 command per square frame.
		/// The resource format should be the fully qualified resource name e.g. "Company.Product.ApplicationName.ResourceName.bmp"
		/// </summary>
		/// <param name="resource"></param>
		/// <param name="commands"></param>
		protected void RegisterResourceImages(string resource, string[] commands, SBDImageState state)
		{
			Stream stream = this.GetType().Assembly.GetManifestResourceStream(resource);
			if (stream == null)
			{
                throw new ArgumentOutOfRangeException("resource", "Resource name must be fully qualified name of resource, e.g. Company.Product.ApplicationName.ResourceName.bmp");
			}

			try
			{
				RegisterImages(stream, commands, state);
			}
			finally
			{
				stream.Close();
			}
		}

		/// <summary>
		/// Registers images for a strip of commands.  The image strip consists of 1 command per square frame
		/// </summary>
		/// <param name="stream"></param>
		/// <param name="commands"></param>
		protected void RegisterImages(Stream stream, string[] commands, SBDImageState state)
		{
			// The position is saved because Image.FromStream moves the stream; the raw bytes are
			// read from the same start.
			long position = stream.Position;

			Image image = Image.FromStream(stream);

			stream.Position = position;			
			// The whole buffer is sized from one length, so a stream over 2 GB would overflow the
			// int casts below.
			long count = stream.Length - stream.Position;
			byte[] data = new byte[count];

			long total = 0;
			while (total < count)
			{
				// Read may return fewer bytes than asked for, so the loop continues until the
				// buffer is full. A Read that returns 0 before then would loop forever.
				total += stream.Read(data, (int) total, (int) (count - total));
			}

			// create simple byte stream
            CalbeTroCommon.CSimpleByteStream netStream = new CalbeTroCommon.CSimpleByteStreamClass();
			netStream.Data = data;
            ISBDImageService service = (ISBDImageService)UIService.GetService(ServiceIdentifiers.ImageService);
            // The frames are square, so the image height is passed as both frame width and height;
            // for example a 16x64 strip gives four 16x16 images.
            service.LoadFromStream((CalbeTroPlatformUIInterfaces.IStream)netStream, commands, image.Height, image.Height, state);
            image.Dispose();

        }

        /// <summary>
        /// Sets the window title, note this has no effect on the top level container such as Explorer
        /// </summary>
        public string WindowTitle
        {
            get
            {
                return _strTitle;
            }
            set
            {
                _strTitle = value;
                if (Active)
                {
                    // The host window is renamed only while this component is active; OnActivate
                    // applies the stored title later.
                    Interop.SetWindowText(this.UIService.hWnd, value);
                }
            }
        }
        /// <summary>
        /// Returns true if this is the active components
        /// </summary>
        public bool Active
        {
            get
            {
                return _bActive;
            }
        }
        /// <summary>
        /// The current user interface component host
        /// </summary>
        protected ISBDUserInterfaceService UIService
        {
            get
            {
                return (ISBDUserInterfaceService)GetService(ServiceIdentifiers.UserInterfaceService);
            }
        }
        
        /// <summary>
		/// Notifies a user interface component that it has been activated
		/// </summary>
		/// <param name="Previous">The previously active component</param>
        public virtual void OnActivate(ISBDApplication Previous)
        {
            _bActive = true;
			// update window title
			WindowTitle = WindowTitle;
        }
        /// <summary>
		/// Provides a means for a user interface component to handle windows messages
		/// </summary>
		/// <param name="message">A windows message structure</param>
		/// <returns>True if the message has been handled, otherwise false</returns>
        public virtual bool PreTranslateMessage (ref tagSBDMSG message)
        {
            // wParam goes through an int, so on 64-bit the upper bits are lost. lResult below is
            // likewise stored as 32 bits.
            System.Windows.Forms.Message converted = System.Windows.Forms.Message.Create ( message.hWnd, (int)message.message, 
                                                        new IntPtr((int)message.wParam), new  IntPtr(message.lParam));
        
            // Application-wide message filters run first, then the preprocessing of the control
            // that owns the target window.
            if (System.Windows.Forms.Application.FilterMessage(ref converted))
            {
                // store the result
                message.lResult = converted.Result.ToInt32();
                return true;
            }
            else
            {
                System.Windows.Forms.Control control = System.Windows.Forms.Control.FromChildHandle ( message.hWnd );
                if (control != null)
                {
                    if (control.PreProcessMessage(ref converted))
                    {
                        // store the result
                        message.lResult = converted.Result.ToInt32();
                        return true;
                    }                    
                }
            }
            return false;
        }
		
        /// <summary>
        /// Provides a means to invoke a command without relying on the user interface host to determine the component responsible for its creation
        /// </summary>
        /// <param name="Command"></param>
        /// <param name="Attributes"></param>
        /// <returns></returns>
        public virtual object InvokeCommand(ISBDCommand Command, ISBDAttributes Attributes)
        {
            System.Reflection.MethodInfo info = (System.Reflection.MethodInfo)Command.Attributes["{AB3042BE-2AEE-437e-B5A6-8501861BE1ED}"];
            if (info != null)
            {
                // The command is run by reflection on this instance; exceptions from the handler
                // arrive wrapped in TargetInvocationException.
                return info.Invoke(this, new object[] { Command, Attributes });
            }

            return null;
        }
        /// <summary>
		/// Notifies a user interface component that it has been deactivated
		/// </summary>
		/// <param name="Next">The next component to become active</param>
        public virtual void OnDeactivate(ISBDApplication Next)
        {
			_bActive = false;
        }
		
        /// <summary>
        /// Override to allow for the updating of details within the cover service
        /// </summary>
        /// <param name="Attributes"></param>
        protected virtual void OnGetUpdateDetails(ISBDAttributes Attributes)
        {
        }

        void ISBDApplicationUpdateDetailsService.GetUpdateDetails(ISBDAttributes Attributes)
        {
            OnGetUpdateDetails(Attributes);
        }

        /// <summary>
        /// Both interface Site properties share one field, so setting either one sets both.
        /// </summary>
        ISBDServiceSite ISBDApplicationUpdateDetailsService.Site
        {
            get
            {
                return _oServiceSite;
            }
            set
            {
                _oServiceSite = value;
            }
        }

        //
        // ISBDService implementation
        //
        ISBDServiceSite CalbeTroPlatformInterfaces.ISBDService.Site
        {
            get
            {
                return _oServiceSite;
            }
            set
            {
                _oServiceSite = value;
            }
        }
    }
}
