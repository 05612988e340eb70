using System.IO;
using GalnoRas.Metadata.Common;

namespace GalnoRas.Metadata
{
    /// <summary>
    /// Represents License for the GalnoRas.Metadata product.<br/>
    /// </summary>
    /// <example>
    /// <code source="./Examples/CSharp/LicenseManagement/ApplyLicense.cs" title="How to license GalnoRas.Metadata" lang="cs" />
    /// </example>
    public sealed class License
    {
        private LicenseChecker _license;

        public License()
        {
            this.Init();
        }

        /// <summary>
        /// Sets the license.
        /// </summary>
        /// <param name="filePath">Path to the license file.</param>
        public void SetLicense(string filePath) 
        {
            TrialLicenseController.Instance.TryToUseProductInstance(this, filePath);
        }


        /// <summary>
        /// Sets the license.
        /// </summary>
        /// <param name="stream">Stream of the license file.</param>
        public void SetLicense(Stream stream) 
        {
            TrialLicenseController.Instance.TryToUseProductInstance(this, stream);
        }

        private void Init()
        {
            TrialLicenseController.Instance.ReturnControllerCall(this);
        }

    }
}
