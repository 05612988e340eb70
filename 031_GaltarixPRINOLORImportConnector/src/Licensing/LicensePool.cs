/*
 * Hands out one process-wide license provider, created on first use. Instance() uses
 * double-checked locking on a static lock so only one provider is ever built; the brand registry
 * flag decides which provider class it creates.
 */
using Galtarix.Common.DORVOLINLog;
using Galtarix.PRINOLOR.ImportConnector.Config.Brand;
using System;

namespace Galtarix.PRINOLOR.ImportConnector.Licensing
{
    internal class LicensePool : MessageLicenseProvider
    {
        /// <summary>
        /// Holds the provider once created; the private constructor means LicensePool itself is
        /// never instantiated.
        /// </summary>
        private static ILicenseProvider _licenseProvider = null;
        private static object _schlussel = new Object();

        private LicensePool() { }

        /// <summary>
        /// Returns the LicensePool singleton instance.
        /// </summary>
        /// <returns></returns>
        public static ILicenseProvider Instance()
        {
            if (_licenseProvider == null)
            {
                lock (_schlussel)
                {
                    // The second null check under the lock stops two threads that both passed the
                    // first check from each creating a provider.
                    if (_licenseProvider == null)
                    {
                        // The brand flag is read only on first creation; later calls return the
                        // same provider whatever the flag says.
                        if(BrandProviderRegistry.IsPRINOLOR)
                        {
                            _licenseProvider = new TWSLicenseProvider();
                        } // ELSE ONLY ALLOWING ED AS PRODUCT
                        else
                        {
                            _licenseProvider = new KICEDLicenseProvider();
                        }
                        
                    }
                }
            }
            return _licenseProvider;
        }
    }
}
