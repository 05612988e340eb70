using System.ServiceProcess;
using Galtarix.PRINOLOR.ImportConnector.Config.Properties;

namespace Galtarix.PRINOLOR.ImportConnector.Config.Brand
{
    /// <summary>
    /// Process-wide holder for the single brand provider.
    /// </summary>
    public class BrandProviderRegistry
    {
        private static IBrandProvider _provider = null;
        private BrandProviderRegistry()
        {
        }
        /// <summary>
        /// Double-checked creation, so the provider is built at most once even with concurrent
        /// callers. Later changes to IsPRINOLOR have no effect once it is created.
        /// </summary>
        public static IBrandProvider Instance()
        {
            if (_provider == null)
            {
                // Locking on a Type object shares the lock with any other code that locks the same
                // type.
                lock (typeof(BrandProviderRegistry))
                {
                    if (_provider == null)
                    {
                        _provider = BrandProviderFactory.CreateBrandProvider();
                    }
                }
            }
            return _provider;
        }
        /// <summary>
        /// Read only when the provider is first created.
        /// </summary>
        public static bool IsPRINOLOR {get; set;}
    }
}
