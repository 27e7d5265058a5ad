////////////////////////////////////////////////////////////////////////////////
//APPLICATION CHECKPOINT ENUM - ApplicationCheckpoint.cs
//
//The application checkpoint enumerator.
////////////////////////////////////////////////////////////////////////////////
namespace CalbeTro.Platform.Installation.SoftwareUpdates.Common
{
    //////////////////////////////////////////////////////////////////////////////
    // Import Statements(s)
    //////////////////////////////////////////////////////////////////////////////
    using System;

    /// <summary>
    /// Three points in an application's run, used as the type of the settings'
    /// InstallationCheckpoint; Startup has value 0, so an unset field of this type reads as
    /// Startup, and [Serializable] lets the value take part in serialization.
    /// </summary>
    [Serializable]
    public enum ApplicationCheckpoint
    {
        Startup,
        Shutdown,
        WhenAvailable
    }
}
