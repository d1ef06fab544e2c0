/*
 * Declares how a licence file is loaded from a path, read back, removed and watched for updates.
 * Load and Get each also return an operation message.
 */
using DALBEBEX.Entities;

namespace DALBEBEX.Abstracts
{
    public interface ICounterflowCombiLicenceProvider
    {
        string Path { get; }
        bool IsLoaded { get; }
        string LicenseFileExtension { get; }
        event LicenseFileUpdatedEventHandler OnLicenseFileUpdated;

        EvneTiaLicenseInfo Load(string path, out EvneTiaOperationMessage message);
        EvneTiaLicenseInfo Get(out EvneTiaOperationMessage message);
        void Remove();
    }
}
