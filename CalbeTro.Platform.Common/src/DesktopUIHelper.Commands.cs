using System;

namespace CalbeTro.Platform.Common
{
    public partial class DesktopUIHelper
    {
        /// <summary>
        /// Returns the command of that name from the user interface service, or null
        /// </summary>
        public CalbeTroPlatformUIInterfaces.ISBDCommand GetCommand(CalbeTroPlatformUIInterfaces.ISBDUserInterfaceService oUIService, string strName)
        {
            foreach (CalbeTroPlatformUIInterfaces.ISBDCommand oCommand in oUIService.Commands)
            {
                if (oCommand.Name == strName)
                {
                    return oCommand;
                }
            }
            return null;
        }

        /// <summary>
        /// Register a button command described by a command descriptor with the user interface service
        /// </summary>
        public CalbeTroPlatformUIInterfaces.ISBDCommand RegisterCommand(CalbeTroPlatformUIInterfaces.ISBDUserInterfaceService oUIService,
                                                                       CalbeTro.Platform.DotNet.CommandDescriptor oDescriptor)
        {
            CalbeTroPlatformUI.CCommandButton oCommand = new CalbeTroPlatformUI.CCommandButton();
            oCommand.Name = oDescriptor.Name;
            oCommand.Visible = oDescriptor.Visible;
            oCommand.Enabled = oDescriptor.Enabled;
            oCommand.HotKey = oDescriptor.HotKey;
            oCommand.HelpContext = oDescriptor.HelpContext;
            oCommand.Caption = oDescriptor.Caption;
            oCommand.ToolTip = oDescriptor.ToolTip;

            Object before = null;
            oUIService.Commands.Add(oCommand, ref before);
            return oCommand;
        }

        /// <summary>
        /// Returns the menu option of the command of that name, searching the whole menu, or null
        /// </summary>
        public CalbeTroPlatformUIInterfaces.ISBDOption GetMenuOption(CalbeTroPlatformUIInterfaces.ISBDUserInterfaceService oUIService, string strName)
        {
            CalbeTroPlatformUIInterfaces.ISBDMenuService oMenuService
                = (CalbeTroPlatformUIInterfaces.ISBDMenuService)oUIService.GetService(DotNet.ServiceIdentifiers.MenuService);
            if (oMenuService == null)
            {
                return null;
            }

            Object index = strName;
            CalbeTroPlatformUIInterfaces.ISBDOptions oParent;
            return oMenuService.Options.Find(ref index, out oParent);
        }
    }
}
