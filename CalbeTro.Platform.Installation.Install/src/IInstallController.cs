/*
 * Defines the contract for installing update files held in one folder and archiving them in
 * another. Callers set both repository folders, can list the files in each, and pass a ticket to
 * Install, which returns whether it succeeded.
 */
using System.Collections.Generic;
using System.IO;
using CalbeTro.Platform.Installation.SoftwareUpdates.Common;

namespace CalbeTro.Platform.Installation.Install
{
    public interface IInstallController
    {

        string InstallationRepository
        {
            get;
            set;
        }


        string InstalledRepository
        {
            get;
            set;
        }


        List<FileInfo> Installs
        {
            get;
        }


        List<FileInfo> Installed
        {
            get;
        }


        bool Install(ISoftwareUpdateTicket oSoftwareUpdateTicket);        
    }
}
