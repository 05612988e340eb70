internal partial struct ServiceRegistrar2 : IServiceModule
{
    /// <summary>
    /// Registers eleven transient services, chaining each AddTransient result into the next call.
    /// The last call's result is not kept.
    /// </summary>
    public void ConfigureServices(ServiceCollection a)
    {
        // ??= stores the method-group delegate in a static field on the first call, and later
        // calls reuse it. If the field already holds a delegate, that one is registered instead.
        ServiceCollection b = ServiceCollectionExtensions.AddTransient<IStreamLoader>(a,
            ServiceFactories.ProviderFactory ??= ServiceFactories.Instance.CreateProvider);
        b = ServiceCollectionExtensions.AddTransient<IValueHolder4>(b,
            ServiceFactories.ExtensionFactory ??= ServiceFactories.Instance.CreateExtension);
        // This lambda is cached in HandlerFactory the same way, but each resolution still
        // constructs a new RendererFactory.
        b = ServiceCollectionExtensions.AddTransient<ILinePainter>(b,
            ServiceFactories.HandlerFactory ??= (k) =>
            {
                return new RendererFactory();
            });
        b = ServiceCollectionExtensions.AddTransient<IGradientFactory>(b,
            ServiceFactories.StoreFactory ??= ServiceFactories.Instance.CreateStore);
        b = ServiceCollectionExtensions.AddTransient<IContentLoader>(b,
            ServiceFactories.ContextFactory ??= ServiceFactories.Instance.CreateContext);
        // This lambda and the next three are not cached. A new delegate is created on each
        // ConfigureServices call.
        b = ServiceCollectionExtensions.AddTransient<IColorMapper>(b,
            (l) =>
            {
                return new ColoredItemFactory();
            });
        b = ServiceCollectionExtensions.AddTransient<ITransformer>(b,
            (m) =>
            {
                return new ChannelFactory2();
            });
        b = ServiceCollectionExtensions.AddTransient<IGraphicsFactory>(b,
            (n) =>
            {
                return new aazy();
            });
        b = ServiceCollectionExtensions.AddTransient<IBinder>(b,
            (p) =>
            {
                return new ContextFactory();
            });
        b = ServiceCollectionExtensions.AddTransient<IFontLookup2>(b,
            ServiceFactories.SourceFactory ??= ServiceFactories.Instance.CreateSource);
        ServiceCollectionExtensions.AddTransient<cba>(b,
            ServiceFactories.TargetFactory ??= ServiceFactories.Instance.bgzx);
    }

    /// <summary>
    /// Adds no options; all registration work happens in ConfigureServices.
    /// </summary>
    public void ApplyOptions(ServiceContainer3 a)
    {
    }

    [System.Serializable]
    private sealed partial class ServiceFactories
    {
        /// <summary>
        /// Static fields, so the cached delegates are shared across all ServiceRegistrar2 values
        /// and every ConfigureServices call.
        /// </summary>
        public static System.Func<System.IServiceProvider, IStreamLoader> ProviderFactory;
        public static System.Func<System.IServiceProvider, IValueHolder4> ExtensionFactory;
        public static System.Func<System.IServiceProvider, ILinePainter> HandlerFactory;
        public static System.Func<System.IServiceProvider, IGradientFactory> StoreFactory;
        public static System.Func<System.IServiceProvider, IContentLoader> ContextFactory;
        public static System.Func<System.IServiceProvider, IColorMapper> ReaderFactory;
        public static System.Func<System.IServiceProvider, ITransformer> WriterFactory;
        public static System.Func<System.IServiceProvider, IGraphicsFactory> ScopeFactory;
        public static System.Func<System.IServiceProvider, IBinder> FormatterFactory;
        public static System.Func<System.IServiceProvider, IFontLookup2> SourceFactory;
        public static System.Func<System.IServiceProvider, cba> TargetFactory;
        /// <summary>
        /// The method groups bind to this single instance, so every cached delegate built from them
        /// targets it.
        /// </summary>
        public static readonly ServiceFactories Instance = new ServiceFactories();

        /// <summary>
        /// Ignores the service provider and returns a new RequestFactory3 per call, in line with
        /// the transient registration.
        /// </summary>
        internal IStreamLoader CreateProvider(System.IServiceProvider a)
        {
            return new RequestFactory3();
        }

        internal IValueHolder4 CreateExtension(System.IServiceProvider a)
        {
            return new ObjectFactory10();
        }

        internal IGradientFactory CreateStore(System.IServiceProvider a)
        {
            return new GradientFactory();
        }

        internal IContentLoader CreateContext(System.IServiceProvider a)
        {
            return new FontFaceFactory();
        }

        internal IFontLookup2 CreateSource(System.IServiceProvider a)
        {
            return new SystemFontCatalog();
        }
    }
}
