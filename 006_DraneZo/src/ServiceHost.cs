/*
 * Builds a service provider from a chain of registrations and pairs it with a settable
 * SecurityFlags value. Create runs the caller's callback on a builder. Build then takes
 * ServiceHub's provider and opens a session that applies the accumulated configuration: the
 * default services first, then any telemetry added by Subscribe, in call order. Lookups go
 * straight to the wrapped provider. RegisterExports instead adds mappings to ServiceHub's shared
 * configuration.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scope(ElementKind.Type)]
internal sealed partial class ServiceHost : IServiceProvider, IDisposable
{
    private IServiceProvider innerProvider;
    private SecurityFlags securityFlags;

    private ServiceHost(IServiceProvider innerProvider)
    {
        this.innerProvider = innerProvider;
    }

    public static ServiceHost Create()
    {
        // The no-op callback means only the default services are registered.
        return Create(source =>
        {
        });
    }

    public static ServiceHost Create(Action<IEventSource2> configure)
    {
        ServiceHostBuilder builder = new ServiceHostBuilder();
        // The callback runs before Build, so every Subscribe it makes is folded into the
        // configuration that the session applies.
        configure(builder);
        return builder.Build();
    }

    public SecurityFlags GetState()
    {
        return this.securityFlags;
    }

    public void SetState(SecurityFlags value)
    {
        this.securityFlags = value;
    }

    public object GetService(Type serviceType)
    {
        return this.innerProvider.GetService(serviceType);
    }

    public TService ResolveService<TService>()
    {
        // A result that is not assignable to TService makes this cast throw InvalidCastException.
        return (TService)GetService(typeof(TService));
    }

    [Scope(ElementKind.Method)]
    internal static void RegisterExports(ServiceExportTable exports)
    {
        // Adds one mapping per export entry, from key type to value, flagged Alternate.
        ServiceHub.Configure(services =>
        {
            foreach (KeyValuePair<Type, object> entry in exports)
            {
                services.Add(new TypeMapping2(entry.Key, entry.Value, FlagSet3.Alternate));
            }
        });
    }

    internal IServiceProvider GetInnerProvider()
    {
        return this.innerProvider;
    }

    public void Dispose()
    {
        // The null check and the reset let Dispose run more than once. The inner provider must
        // implement IDisposable for the cast to succeed.
        if (this.innerProvider != null)
        {
            ((IDisposable)innerProvider).Dispose();
            this.innerProvider = null;
        }
    }

    private sealed partial class ServiceHostBuilder : IEventSource2
    {
        /// <summary>
        /// Holds the accumulated configuration. It starts with the defaults and is wrapped again at
        /// each Subscribe.
        /// </summary>
        private Action<ServiceCollection> configureServices;

        public ServiceHostBuilder()
        {
            this.configureServices = services => AddDefaultServices(services);
        }

        private static ServiceCollection AddDefaultServices(ServiceCollection services)
        {
            // The resolver is registered through its factory method. The other services are
            // instances created anew each time this method runs.
            ServiceCollectionExtensions.AddTransient<IResolverService>(services, CreateResolverService);
            ServiceCollectionExtensions.AddTransient<ISpanHolder>(services, new ViewportModel());
            ServiceCollectionExtensions.AddTransient<IKeyValueStore>(services, new SyncStringCache());
            ServiceCollectionExtensions.AddTransient<ITimeSpanHolder>(services, new RetryPolicy());
            ServiceCollectionExtensions.AddTransient<ILocaleSettings>(services, new NewLineWriter());
            ServiceCollectionExtensions.AddTransient<ITimeZoneProvider>(services, new TimeZoneSchedule());
            // The driver receives six handlers in the order listed here.
            ProcessingContext2 context = new ProcessingContext2();
            context.GetDriver().Add(new DataUriRequestHandler());
            context.GetDriver().Add(new FileDownloadHandler());
            context.GetDriver().Add(new FtpRequestHandler());
            context.GetDriver().Add(new AuthenticatedHttpHandler());
            context.GetDriver().Add(new ResponseHandler());
            context.GetDriver().Add(new OkResponseHandler());
            ServiceCollectionExtensions.AddTransient<IPlaybackSource>(services, context);
            ServiceCollectionExtensions.AddTransient<NameTable5>(services, new NameTable5(true));
            return services;
        }

        public ServiceHost Build()
        {
            return new ServiceHost(this.CreateProvider());
        }

        public IServiceProvider CreateProvider()
        {
            // GetSession gets ApplyConfiguration as a callback. The configuration delegate is
            // therefore read whenever the session invokes it, not when Build is called.
            IServiceProvider provider = ServiceHub.GetServiceProvider();
            return ServiceProviderExtensions.GetSession(provider, this.ApplyConfiguration);
        }

        public IEventSource2 Subscribe(Action<ILogSink> configure)
        {
            // Captures the current delegate so the new one calls it first. For example, two
            // Subscribe calls run the defaults, then the first telemetry setup, then the second.
            Action<ServiceCollection> previousAction = this.configureServices;
            this.configureServices = services =>
            {
                previousAction(services);
                TelemetryExtensions.AddTelemetry(services, configure);
            };
            // Returns the builder so calls can be chained.
            return this;
        }

        private void ApplyConfiguration(ServiceCollection services)
        {
            this.configureServices(services);
        }
    }
}
