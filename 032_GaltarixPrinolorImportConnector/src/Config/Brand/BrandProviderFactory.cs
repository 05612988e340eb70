namespace Galtarix.PRINOLOR.ImportConnector.Config.Brand
{
    /// <summary>
    /// Chooses which brand provider to build based on BrandProviderRegistry.IsPRINOLOR.
    /// </summary>
    public class BrandProviderFactory
    {
        /// <summary>
        /// Stored for later use. CreateBrandProvider does not read it.
        /// </summary>
        static ConnectionConfig _config;
        public static void SetConfiguration(ConnectionConfig config)
        {
            _config = config;
        }

        /// <summary>
        /// IsPRINOLOR must be set before the first call to BrandProviderRegistry.Instance, because the
        /// chosen provider is then cached.
        /// </summary>
        public static IBrandProvider CreateBrandProvider()
        {
            if (BrandProviderRegistry.IsPRINOLOR)
            {
                return new PrinolorBrandProvider();
            }
            return new AEFIBrandProvider();
        }
    }
}
