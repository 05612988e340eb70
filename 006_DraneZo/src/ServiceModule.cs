partial struct ServiceModule : IElementRewriter
{
    public void Configure(IServiceCollection arg)
    {
        // Each factory delegate is created on the first Configure call and cached in a static
        // field, so later calls register the same delegate instances. This lambda ignores the
        // provider.
        arg.AddTransient<IElementFactory4>(ServiceFactories.nullServiceFactory ?? (ServiceFactories.nullServiceFactory = (System.IServiceProvider k) => new ServiceFactory()));
        arg.AddTransient<NodeVisitor>(ServiceFactories.cssServiceFactory ?? (ServiceFactories.cssServiceFactory = ServiceFactories.instance.CreateCss));
        arg.AddTransient<IStyleTransformer>(ServiceFactories.clsServiceFactory ?? (ServiceFactories.clsServiceFactory = ServiceFactories.instance.CreateCls));
        arg.AddTransient<IKeyResolver>(ServiceFactories.blvServiceFactory ?? (ServiceFactories.blvServiceFactory = ServiceFactories.instance.CreateBlv));
        // The collection is handed to ServiceLocator2.fdso only after the four transient
        // registrations.
        ServiceLocator2.fdso(arg);
    }

    [System.Serializable]
    private sealed partial class ServiceFactories
    {
        public static System.Func<System.IServiceProvider, IElementFactory4> nullServiceFactory;
        public static System.Func<System.IServiceProvider, NodeVisitor> cssServiceFactory;
        public static System.Func<System.IServiceProvider, IStyleTransformer> clsServiceFactory;
        public static System.Func<System.IServiceProvider, IKeyResolver> blvServiceFactory;
        public static System.Func<IDocumentVisitor> ctiServiceFactory;
        /// <summary>
        /// The single instance whose methods are bound as the cached factory delegates.
        /// </summary>
        public static readonly ServiceFactories instance = new ServiceFactories();

        /// <summary>
        /// Each call builds a new object and ignores the provider. With AddTransient, every
        /// resolution therefore yields a fresh instance.
        /// </summary>
        internal IStyleTransformer CreateCls(System.IServiceProvider provider) => new ItemCollection2();

        internal IKeyResolver CreateBlv(System.IServiceProvider provider) => new BlvService();

        internal IDocumentVisitor CreateCti() => new CtiService();
    }
}
