/*
 * Registers eleven transient service mappings, so each resolution creates a new implementation
 * object. Most factory delegates are kept in static fields of ServiceFactories: they are built on
 * the first Configure call and reused afterwards. Two registrations pass their factory lambdas
 * inline instead of caching them. Initialize does nothing.
 */
using System;

internal partial struct ServiceRegistrar : IElementRewriter
{
    public void Configure(IServiceCollection services)
    {
        // The null-coalescing assignment builds each delegate only while its field is null, so
        // repeated Configure calls register the same delegate instance. AddTransient returns the
        // collection, which lets the calls chain through the registered variable.
        IServiceCollection registered = ServiceCollectionExtensions.AddTransient<IStreamLoader>(services, ServiceFactories.TextFactory ?? (ServiceFactories.TextFactory = (System.IServiceProvider k) => new wlu()));
        registered = ServiceCollectionExtensions.AddTransient<IIdentifiable>(registered, ServiceFactories.RenderFactory ?? (ServiceFactories.RenderFactory = ServiceFactories.Instance.CreateRenderer));
        registered = ServiceCollectionExtensions.AddTransient<IColorMapper>(registered, ServiceFactories.HostFactory ?? (ServiceFactories.HostFactory = ServiceFactories.Instance.CreateHost));
        registered = ServiceCollectionExtensions.AddTransient<abqs>(registered, ServiceFactories.BinderFactory ?? (ServiceFactories.BinderFactory = ServiceFactories.Instance.CreateBinder));
        registered = ServiceCollectionExtensions.AddTransient<IDataProcessor>(registered, ServiceFactories.LoaderFactory ?? (ServiceFactories.LoaderFactory = ServiceFactories.Instance.CreateLoader));
        registered = ServiceCollectionExtensions.AddTransient<IColorFactory>(registered, ServiceFactories.ReaderFactory ?? (ServiceFactories.ReaderFactory = ServiceFactories.Instance.CreateReader));
        registered = ServiceCollectionExtensions.AddTransient<abqm>(registered, ServiceFactories.WriterFactory ?? (ServiceFactories.WriterFactory = ServiceFactories.Instance.CreateWriter));
        // Passed inline rather than through a cached field; it creates a new adg for each
        // resolution.
        registered = ServiceCollectionExtensions.AddTransient<IGraphicsBackend>(registered, (System.IServiceProvider l) => new adg());
        registered = ServiceCollectionExtensions.AddTransient<uoo>(registered, ServiceFactories.ScannerFactory ?? (ServiceFactories.ScannerFactory = ServiceFactories.Instance.CreateScanner));
        registered = ServiceCollectionExtensions.AddTransient<IQueryProvider>(registered, (System.IServiceProvider m) => new oma());
        // This is the final registration, so its return value is not kept.
        ServiceCollectionExtensions.AddTransient<IGridProvider>(registered, ServiceFactories.ExporterFactory ?? (ServiceFactories.ExporterFactory = ServiceFactories.Instance.CreateExporter));
    }
    /// <summary>
    /// Has an empty body, so the options are ignored.
    /// </summary>
    public void Initialize(ConfigurationOptions options)
    {
    }

    [Serializable]
    private sealed partial class ServiceFactories
    {
        /// <summary>
        /// The single shared instance whose methods back the cached delegates. Each method ignores
        /// the provider argument and returns a new object on every call.
        /// </summary>
        public static readonly ServiceFactories Instance = new ServiceFactories();
        public static System.Func<System.IServiceProvider, IStreamLoader> TextFactory;
        public static System.Func<System.IServiceProvider, IIdentifiable> RenderFactory;
        public static System.Func<System.IServiceProvider, IColorMapper> HostFactory;
        public static System.Func<System.IServiceProvider, abqs> BinderFactory;
        public static System.Func<System.IServiceProvider, IDataProcessor> LoaderFactory;
        public static System.Func<System.IServiceProvider, IColorFactory> ReaderFactory;
        public static System.Func<System.IServiceProvider, abqm> WriterFactory;
        public static System.Func<System.IServiceProvider, uoo> ScannerFactory;
        public static System.Func<System.IServiceProvider, IGridProvider> ExporterFactory;
        internal IIdentifiable CreateRenderer(System.IServiceProvider provider) => new abrh();
        internal IColorMapper CreateHost(System.IServiceProvider provider) => new ChartFactory2();
        internal abqs CreateBinder(System.IServiceProvider provider) => new sba();
        internal IDataProcessor CreateLoader(System.IServiceProvider provider) => new wks();
        internal IColorFactory CreateReader(System.IServiceProvider provider) => new avr();
        internal abqm CreateWriter(System.IServiceProvider provider) => new arj();
        internal uoo CreateScanner(System.IServiceProvider provider) => new RendererFactory4();
    }
}
