////////////////////////////////////////////////////////////////////////////////
//Software Update INSTALLATION STATE - SoftwareUpdateInstallationState.cs
//
//The software update installation state.
////////////////////////////////////////////////////////////////////////////////
namespace CalbeTro.Platform.Installation.SoftwareUpdates.Common
{
    ////////////////////////////////////////////////////////////////////////////
    // Import Statement(s)
    ////////////////////////////////////////////////////////////////////////////
    using System;

    /// <summary>
    /// Four states for an installation record; Downloaded has value 0, so it is the default of an
    /// unset field, and [Serializable] lets the value be serialized.
    /// </summary>
    [Serializable]
    public enum SoftwareUpdateInstallationState
    {
        Downloaded,
        Installing,
        Installed,
        Failed
    };
}
