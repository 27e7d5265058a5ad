using System;
using System.Collections.Generic;

namespace CalbeTro.Platform.Common
{
    public partial class DesktopUIHelper
    {
        internal const string COMMAND_METHOD = "{AB3042BE-2AEE-437e-B5A6-8501861BE1ED}";
        private string _strMessage = null;

        /// <summary>
        /// Register a list of command descriptor commands with the desktop user interface
        /// </summary>
        /// <param name="oUIService"></param>
        /// <param name="oCommandDescriptors"></param>
        public void RegisterCommands(CalbeTroPlatformUIInterfaces.ISBDUserInterfaceService oUIService,
                                     List<CalbeTro.Platform.DotNet.CommandDescriptor> oCommandDescriptors)
        {
            foreach (CalbeTro.Platform.DotNet.CommandDescriptor oCommandDescriptor in oCommandDescriptors)
            {
                RegisterCommand(oUIService, oCommandDescriptor);
            }
        }

        /// <summary>
        /// Register a resource image with a user interface service
        /// </summary>
        /// <param name="oUIService">A user interface service</param>
        /// <param name="commands">Array of commands to which the image is bound to</param>
        /// <param name="oBitmap">Bitmap to register</param>
        public void RegisterResourceImage(CalbeTroPlatformUIInterfaces.ISBDUserInterfaceService oUIService,
                                  string[] strCommands, System.Drawing.Bitmap oBitmap)
        {
            CalbeTroCommon.CSimpleByteStream oStream = new CalbeTroCommon.CSimpleByteStreamClass();

            System.IO.MemoryStream memStream = new System.IO.MemoryStream();
            oBitmap.Save(memStream, System.Drawing.Imaging.ImageFormat.Bmp);
            oStream.Data = memStream.ToArray();
            memStream.Close();

            CalbeTroPlatformUIInterfaces.ISBDImageService imageService = (CalbeTroPlatformUIInterfaces.ISBDImageService)oUIService.GetService(
                                                                          DotNet.ServiceIdentifiers.ImageService);
            imageService.LoadFromStream((CalbeTroPlatformUIInterfaces.IStream)oStream, strCommands, oBitmap.Width, oBitmap.Height, CalbeTroPlatformUIInterfaces.DALRONOImageState.imgDisabled);
        }

        public void RegisterImages(CalbeTroPlatformUIInterfaces.ISBDUserInterfaceService oUIService,
                                   string filename, string[] commands,
                                   CalbeTroPlatformUIInterfaces.DALRONOImageState state)
        {
            using (System.IO.FileStream fs = new System.IO.FileStream(filename, System.IO.FileMode.Open,
                                                                       System.IO.FileAccess.Read, System.IO.FileShare.Read))
            {
                  RegisterImages(oUIService, fs, commands, state);                
            }
        }      

        public void RegisterImages(CalbeTroPlatformUIInterfaces.ISBDUserInterfaceService oUIService,
                                   System.IO.Stream stream, string[] commands,
                                   CalbeTroPlatformUIInterfaces.DALRONOImageState state)
        {
            long currentPosition = stream.Position;
            System.Drawing.Image image  = System.Drawing.Image.FromStream(stream);
            stream.Position = currentPosition;

            long toRead = stream.Length - stream.Position;
            byte[] streamData = new byte[toRead];

            long actualRead = 0;
            while (actualRead < toRead)
                actualRead += stream.Read(streamData, (int)actualRead, (int)(toRead - actualRead));

            // wrap up this image in the stream object required by the UI service
            CalbeTroCommon.CSimpleByteStream oStream = new CalbeTroCommon.CSimpleByteStreamClass();
            oStream.Data = streamData;

            CalbeTroPlatformUIInterfaces.ISBDImageService imageService = (CalbeTroPlatformUIInterfaces.ISBDImageService)oUIService.GetService(
                                                                          DotNet.ServiceIdentifiers.ImageService);

            //Note that we pass the height of the image for the width of the image because add-ins require a square image in input
            imageService.LoadFromStream((CalbeTroPlatformUIInterfaces.IStream)oStream, commands, image.Height, image.Height, state);
            image.Dispose();
        }

        /// <summary>
        /// Register an option, looking up its command from the user interface service
        /// </summary>
        /// <param name="oUIService">A user interface service</param>
        /// <param name="oDescriptor">Descriptor of the option</param>
        /// <returns>The option that was added</returns>
        public CalbeTroPlatformUIInterfaces.ISBDOption RegisterOption(CalbeTroPlatformUIInterfaces.ISBDOptions options,
                                                                     CalbeTroPlatformUIInterfaces.ISBDUserInterfaceService oUIService,
                                                                     DotNet.OptionDescriptor oDescriptor)
        {
            CalbeTroPlatformUIInterfaces.ISBDCommand oCommand = GetCommand(oUIService, oDescriptor.Command);

            return RegisterOption(options, oCommand, oDescriptor);
        }

        /// <summary>
        /// Register an option with a user interface service, possibly as a child of another option
        /// </summary>
        /// <param name="oOptions">An existing option</param>
        /// <param name="oUIService">A user interface service</param>
        /// <param name="oDescriptor">Descriptor of the option</param>
        /// <returns>The option that was added</returns>
        public CalbeTroPlatformUIInterfaces.ISBDOption RegisterOption(CalbeTroPlatformUIInterfaces.ISBDOptions oOptions,
                                                                     CalbeTroPlatformUIInterfaces.ISBDCommand oCommand,
                                                                     DotNet.OptionDescriptor oDescriptor)
        {
            // add the option to the user interface

            Object options = null;
            CalbeTroPlatformUIInterfaces.ISBDOption option = (CalbeTroPlatformUIInterfaces.ISBDOption)oOptions.Add(oCommand, ref options);

            // set any local properties
            if (oDescriptor.BeginGroup)
            {
                option.BeginGroup = true;
            }
            if (oDescriptor.Width != -1)
            {
                option.Width = oDescriptor.Width;
            }
            if (oDescriptor.Height != -1)
            {
                option.Height = oDescriptor.Height;
            }

            return option;
        }

        /// <summary>
        /// Register a list of option descriptor options with a user interface service
        /// </summary>
        /// <param name="oOptions">An existing option</param>
        /// <param name="oUIService">A user interface</param>
        /// <param name="oOptionDescriptors">An option</param>
        public void RegisterOptions(CalbeTroPlatformUIInterfaces.ISBDOptions oOptions,
                                    CalbeTroPlatformUIInterfaces.ISBDUserInterfaceService oUIService,
                                    List<DotNet.OptionDescriptor> oOptionDescriptors)
        {
            foreach (DotNet.OptionDescriptor oOptionDescriptor in oOptionDescriptors)
            {
                CalbeTroPlatformUIInterfaces.ISBDOption oOption = RegisterOption(oOptions, oUIService, oOptionDescriptor);

                if (oOptionDescriptor.Children != null)
                {
                    List<CalbeTro.Platform.DotNet.OptionDescriptor> oOptionDescriptorChildren = new List<CalbeTro.Platform.DotNet.OptionDescriptor>();
                    foreach (CalbeTro.Platform.DotNet.OptionDescriptor childDescriptor in oOptionDescriptor.Children)
                    {
                        oOptionDescriptorChildren.Add(childDescriptor);
                    }
                    RegisterOptions(oOption.Children, oUIService, oOptionDescriptorChildren);
                }
            }
        }

        public void ShowWindow(CalbeTroPlatformUIInterfaces.ISBDUserInterfaceService oUIService, System.Windows.Forms.IWin32Window form, bool hosted)
        {
            CalbeTroPlatformUIInterfaces.ISBDWindowManagerService oWindowManager
                = (CalbeTroPlatformUIInterfaces.ISBDWindowManagerService)oUIService.GetService(DotNet.ServiceIdentifiers.WindowManagerService);

            DotNet.WindowWrapper oWindow = new DotNet.WindowWrapper(oWindowManager, form);
            Object options = null;
            oWindowManager.Windows.Add(oWindow, hosted? CalbeTroPlatformUIInterfaces.DALRONOWindowType.wtHostedControl : CalbeTroPlatformUIInterfaces.DALRONOWindowType.wtModelessDialog, ref options);
        }
    }
}
