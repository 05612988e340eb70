/*
 * Keeps one lazily created, process-wide hub that holds service registrations and a set of service
 * modules, and turns the registrations into a service provider once. The first read of Instance
 * builds the hub through a HostConfigurator, either the one passed to SetConfigurator or one found
 * by reflection; that configurator first adds modules, and each module registers its services as
 * it is added, then configures the services directly. Configure may add registrations only until
 * GetServiceProvider has built the container. After that, every module receives the built
 * container. SetConfigurator therefore matters only before the first access, and Configure only
 * before the first GetServiceProvider call.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Xml;

/// <summary>
/// Provides access to core services.
/// </summary>
internal sealed class ServiceHub
{
    private readonly ComponentCollection _components;
    /// <summary>
    /// Registrations that modules and configurators add; they stay open only while _container is
    /// null.
    /// </summary>
    private readonly ItemCollection11 _services;

    /// <summary>
    /// Stays null until GetServiceProvider builds it; Configure treats a non-null value as the
    /// point where registrations are closed.
    /// </summary>
    private ServiceContainer3 _container;
    private LifecycleHandler _lifecycleHandler;

    private static ServiceHub _instance;
    /// <summary>
    /// Read only when the hub is first created, so changing it afterwards has no effect on the
    /// existing instance.
    /// </summary>
    private static HostConfigurator _configurator;

    /// <summary>
    /// The instance lock object.
    /// </summary>
    public static readonly object SyncRoot = new();

    /// <summary>
    /// Gets or creates the instance.
    /// </summary>
    private static ServiceHub Instance
    {
        get
        {
            // Double-checked locking: the outer test avoids taking the lock once the hub exists,
            // and the inner test stops two racing threads from each creating one.
            if (_instance == null)
            {
                lock (SyncRoot)
                {
                    if (_instance == null)
                    {
                        _instance = (_configurator ?? CreateConfigurator()).CreateHost();
                    }
                }
            }

            return _instance;
        }
    }

    private ServiceHub()
    {
        _services = new ItemCollection11();
        _components = new ComponentCollection(this);
        // Raises the thread pool minimums to at least 500, capped at the pool maximums; for
        // example, a minimum of 8 with a maximum of 32767 becomes 500, while a maximum of 200 caps
        // it at 200.
        ThreadPool.GetMinThreads(out int workerThreads, out int completionPortThreads);
        workerThreads = Math.Max(workerThreads, 500);
        completionPortThreads = Math.Max(completionPortThreads, 500);
        ThreadPool.GetMaxThreads(out int maxWorkerThreads, out int maxCompletionPortThreads);
        workerThreads = Math.Min(workerThreads, maxWorkerThreads);
        completionPortThreads = Math.Min(completionPortThreads, maxCompletionPortThreads);
        ThreadPool.SetMinThreads(workerThreads, completionPortThreads);
    }

    /// <summary>
    /// Gets the service provider, building it on first use.
    /// </summary>
    /// <returns>The service provider.</returns>
    public static IServiceProvider GetServiceProvider()
    {
        // Same double-checked pattern; the container is assigned before InitializeComponents runs,
        // because that method hands _host._container to each module.
        if (Instance._container == null)
        {
            lock (SyncRoot)
            {
                if (Instance._container == null)
                {
                    Instance._container = JobExtensions.ToJob(Instance._services);
                    Instance._components.InitializeComponents();
                }
            }
        }

        return Instance._container;
    }

    /// <summary>
    /// The service with the specified type.
    /// </summary>
    /// <typeparam name="T">The service type.</typeparam>
    /// <returns>The service.</returns>
    public static T GetService2<T>()
    {
        // If the provider returns null, a reference type T yields null, while a value type T
        // throws when the null is unboxed.
        return (T)GetServiceProvider().GetService(typeof(T));
    }

    /// <summary>
    /// Configures the services.
    /// </summary>
    /// <param name="configure">The configuration delegate.</param>
    public static void Configure(Action<ServiceCollection> configure)
    {
        if (Instance._container != null)
        {
            throw new ApplicationException(StringDecoder2.GetString(1580462127));
        }

        configure(Instance._services);
    }

    /// <summary>
    /// Sets the configurator.
    /// </summary>
    /// <param name="configurator">The configurator.</param>
    public static void SetConfigurator(HostConfigurator configurator)
    {
        _configurator = configurator;
    }

    private static HostConfigurator CreateConfigurator()
    {
        var types = new
        {
            BaseType = typeof(HostConfigurator),
            ExcludedType = typeof(XmlHostConfigurator)
        };

        try
        {
            // Takes the first HostConfigurator subclass, in the order GetTypes returns them, that
            // is neither the base type nor XmlHostConfigurator; First throws if no such type
            // exists, and the chosen type needs a public parameterless constructor.
            return Activator.CreateInstance(typeof(ServiceHub).Assembly.GetTypes()
                .Where(i => i != null && types.BaseType.IsAssignableFrom(i))
                .First(i => i != types.BaseType && i != types.ExcludedType)) as HostConfigurator;
        }
        catch (ReflectionTypeLoadException e)
        {
            // When some types fail to load, the types that did load are searched with the same
            // rule.
            return Activator.CreateInstance(e.Types.Where(i => i != null && types.BaseType.IsAssignableFrom(i))
                .First(i => i != types.BaseType && i != types.ExcludedType)) as HostConfigurator;
        }
    }

    /// <summary>
    /// Maps Start/Stop/Pause/Resume one-to-one onto ServiceMetrics session counter and session
    /// handle calls.
    /// </summary>
    internal sealed class LifecycleHandler
    {
        private readonly ServiceMetrics _metrics;

        public LifecycleHandler(LazyHelperBase owner)
        {
            _metrics = new ServiceMetrics(owner);
        }

        public void Start()
        {
            _metrics.IncrementSessions();
        }

        public void Stop()
        {
            _metrics.DecrementSessions();
        }

        public void Pause()
        {
            _metrics.StartSessionHandle();
        }

        public void Resume()
        {
            _metrics.StopSessionHandle();
        }
    }

    internal abstract class HostConfigurator
    {
        /// <summary>
        /// Configures the specified services.
        /// </summary>
        /// <param name="services">The services.</param>
        public virtual void Configure(ServiceCollection services)
        {
        }

        /// <summary>
        /// Configures the specified collector.
        /// </summary>
        /// <param name="collector">The collector.</param>
        public virtual void Configure(TypeList collector)
        {
        }

        /// <summary>
        /// Creates the host.
        /// </summary>
        /// <returns>The host.</returns>
        internal ServiceHub CreateHost()
        {
            var instance = new ServiceHub();

            // Modules are added first, so their registrations, which are made on insert, land in
            // the services before the configurator's own service setup runs.
            Configure((TypeList)instance._components);
            Configure((ServiceCollection)instance._services);

            return instance;
        }
    }

    private sealed class ComponentCollection : Collection<IServiceModule>, TypeList, ICollection<IServiceModule>,
        IEnumerable<IServiceModule>, IEnumerable
    {
        private readonly ServiceHub _host;

        /// <summary>
        /// Initializes a new instance of the <see cref="ComponentCollection"/> class.
        /// </summary>
        /// <param name="host">The host.</param>
        public ComponentCollection(ServiceHub host)
        {
            _host = host;
        }

        /// <summary>
        /// Inserts the item.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="item">The item.</param>
        protected override void InsertItem(int index, IServiceModule item)
        {
            // A module whose exact runtime type is already present is dropped silently, so adding
            // two instances of the same module type keeps only the first and registers its
            // services once.
            if (this.Count(i => i.GetType() == item.GetType()) > 0)
            {
                return;
            }

            base.InsertItem(index, item);
            // Registration happens at insert time, while the container is still null.
            item.ConfigureServices(_host._services);
        }

        /// <summary>
        /// Initializes the components.
        /// </summary>
        public void InitializeComponents()
        {
            foreach (var item in this)
            {
                item.ApplyOptions(_host._container);
            }
        }
    }

    private sealed class XmlHostConfigurator : HostConfigurator
    {
        /// <summary>
        /// Names a section's comma-separated attribute is checked against.
        /// </summary>
        private static readonly List<string> defaultConfigurationFileNames = new()
            { StringDecoder2.GetString(1580462490), StringDecoder2.GetString(1580462500) };

        /// <summary>
        /// Adds the service modules listed in the configuration document.
        /// </summary>
        /// <param name="collector">The collector.</param>
        public override void Configure(TypeList collector)
        {
            string typeName;
            var assemblyAttribute = new
            {
                Name = StringDecoder2.GetString(1580462110)
            };
            string assemblyName;
            XmlNode prevoiusNode;
            XmlAttribute prevoiusAttribute;
            var assemblies = AppDomain.CurrentDomain.GetAssemblies().ToArray();
            // With no resolver, the document cannot pull in external resources while loading.
            var document = new XmlDocument()
            {
                XmlResolver = null
            };

            document.Load(StringDecoder2.GetString(1580462515));

            foreach (XmlNode item in document.DocumentElement.SelectNodes(StringDecoder2.GetString(1580462163)))
            {
                prevoiusNode = item;
                prevoiusAttribute = prevoiusNode.Attributes[StringDecoder2.GetString(1580462196)];

                // Skips a section whose attribute lists any name outside the defaults. A section
                // with no attribute, or with an attribute that splits into no entries, is
                // processed, because All over an empty sequence is true.
                if (prevoiusAttribute != null && !prevoiusAttribute.Value.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries)
                        .All(i => defaultConfigurationFileNames.Contains(i)))
                {
                    continue;
                }

                foreach (XmlNode service in prevoiusNode.SelectNodes(StringDecoder2.GetString(1580462089)))
                {
                    // The attribute value is used as the type name and the element text as the
                    // assembly name; a missing attribute throws here.
                    typeName = service.Attributes[assemblyAttribute.Name].Value;
                    assemblyName = service.InnerText;

                    // An already loaded assembly with a matching simple name is reused; otherwise
                    // Assembly.Load is tried.
                    var assembly = assemblies.Where(i => i.GetName().Name == assemblyName).FirstOrDefault();

                    if (assembly == null)
                    {
                        assembly = Assembly.Load(assemblyName);
                    }

                    // If the type is not found, GetType returns null and CreateInstance throws; a
                    // type that does not implement IServiceModule fails the cast.
                    var intance = (IServiceModule)Activator.CreateInstance(assembly.GetType(typeName));

                    // Goes through ComponentCollection.InsertItem, so duplicate module types are
                    // ignored and new modules register their services immediately.
                    collector.Add(intance);
                }
            }

            base.Configure(collector);
        }
    }
}
