/*
 * Registers the storage service first, then the fingerprint service, which receives it in its
 * constructor and immediately opens the reader.
 */
namespace CT7x.Fingerprint
{
    using OpenNETCF.IoC;

    public class Module : ModuleInit
    {
        public override void AddServices()
        {
            FingerprintStorageService storageService = new FingerprintStorageService();
            RootWorkItem.Services.Add(storageService);

            FingerprintService fingerprintService = new FingerprintService(storageService);
            RootWorkItem.Services.Add(fingerprintService);
        }
    }
}
