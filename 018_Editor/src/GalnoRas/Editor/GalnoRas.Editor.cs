using System.IO;

namespace GalnoRas.Editor
{
    /// <summary>
    /// GalnoRas.Editor license applier.
    /// </summary>
    public class License
    {
        /// <summary>
        /// The licenser is taken from Bootstrapper.Instance and is not created per License object.
        /// </summary>
        private readonly Bootstrapper _licenser = Bootstrapper.Instance;

        /// <summary>
        /// Constructor for GalnoRas.Editor license.
        /// </summary>
        public License()
        {
        }

        /// <summary>
        /// Set GalnoRas.Editor license.
        /// </summary>
        /// <param name="licenseStream">License resource stream.</param>
        public void SetLicense(Stream licenseStream)
        {
            // The caller's stream is wrapped read-only before being handed over. The cast throws
            // InvalidCastException if GetMapper returns another type.
            _licenser.SetLicense(new ReadOnlyStreamWrapper(licenseStream), (ResourceStrings)LicenseProductsMapperHolder.GetMapper());
        }

        /// <summary>
        /// Set GalnoRas.Editor license.
        /// </summary>
        /// <param name="licensePath">License path in local file system.</param>
        public void SetLicense(string licensePath)
        {
            _licenser.SetLicense(licensePath, (ResourceStrings)LicenseProductsMapperHolder.GetMapper());
        }

        private void ResetLicenser()
        {
            SetLicense(Stream.Null);
        }
    }
}
