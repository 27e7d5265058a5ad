// Stand-in for the desktop platform's COM type library CalbeTroPlatformUIInterfaces: the user
// interface services, commands and options, with the members the parts use.
using System;
using System.Collections;
using CalbeTroPlatformInterfaces;

namespace CalbeTroPlatformUIInterfaces
{
    public interface IStream { }

    public enum SBDCommandType
    {
        sbdctButton, sbdctDropdownButton, sbdctLabel, sbdctImage, sbdctProgressBar, sbdctWebLinkUrl,
        sbdctWebLinkMailto, sbdctWebLinkDownload, sbdctWebLinkUrlFile, sbdctWebLinkMailtoFile, sbdctCustomControl
    }

    public enum SBDLabelAlignment { sbdlbaLeft }
    public enum SBDImageState { sbdisNormal, sbdisDisabled }
    public enum DALRONOImageState { imgNormal, imgDisabled }
    public enum SBDWindowType { sbdwtHosted, sbdwtDockable }
    public enum DALRONOWindowType { wtHostedControl, wtModelessDialog }

    public interface ISBDCommand
    {
        string Name { get; }
        ISBDApplication Application { get; set; }
        bool Visible { get; set; }
        bool Enabled { get; set; }
        int HotKey { get; set; }
        int HelpContext { get; set; }
        ISBDAttributes Attributes { get; }
        object InvokeCommand(object Attributes);
    }

    public interface ISBDCommand2 : ISBDCommand
    {
        new string Name { get; set; }
    }

    public interface ISBDCommandButton : ISBDCommand
    {
        string Caption { get; set; }
        string ToolTip { get; set; }
    }

    public interface ISBDCommandLabel : ISBDCommand
    {
        string Caption { get; set; }
        uint ForeColor { get; set; }
        uint BackColor { get; set; }
        SBDLabelAlignment Alignment { get; set; }
    }

    public interface ISBDCommandProgressBar : ISBDCommand
    {
        int Max { get; set; }
        int Current { get; set; }
        ISBDCommand CancelCommand { get; set; }
    }

    public interface ISBDCommandWebLink : ISBDCommand
    {
        string Target { get; set; }
    }

    public interface ISBDCommandWebLinkUrl : ISBDCommandWebLink
    {
        int Style { get; set; }
    }

    public interface ISBDCommandWebLinkDownload : ISBDCommandWebLink
    {
        string Destination { get; set; }
    }

    public interface ISBDCommandCustomControl : ISBDCommand
    {
        object Factory { get; set; }
    }

    public interface ISBDCommands : IEnumerable
    {
        void Add(ISBDCommand Command, ref object Before);
    }

    public interface ISBDOption
    {
        ISBDCommand Command { get; }
        bool BeginGroup { get; set; }
        int Width { get; set; }
        int Height { get; set; }
        ISBDOptions Children { get; }
    }

    public interface ISBDOptions
    {
        ISBDOption Add(ISBDCommand Command, ref object Before);
        void Remove(ref object Index);
        void Clear();
        ISBDOption Find(ref object Index, out ISBDOptions Options);
        void AddEx(ISBDOption Option, ref object Before);
    }

    public interface ISBDUserInterfaceService : ISBDService
    {
        ISBDCommands Commands { get; }
        IntPtr hWnd { get; }
        ISBDService GetService(Guid Identifier);
    }

    public interface ISBDMenuService : ISBDService
    {
        ISBDOptions Options { get; }
    }

    public interface ISBDImageService : ISBDService
    {
        void LoadFromStream(IStream Stream, string[] Commands, int Width, int Height, SBDImageState State);
        void LoadFromStream(IStream Stream, string[] Commands, int Width, int Height, DALRONOImageState State);
    }

    public interface ISBDWindows
    {
        void Add(object Window, SBDWindowType Type, ref object Options);
        void Add(object Window, DALRONOWindowType Type, ref object Options);
    }

    public interface ISBDWindowManagerService : ISBDService
    {
        ISBDWindows Windows { get; }
    }
}
