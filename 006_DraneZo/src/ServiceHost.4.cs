/*
 * Keeps one lazily built host holding a service registry and a module list, and turns the registry
 * into a provider on first request. The host comes from the bootstrapper given to SetBootstrapper
 * or, failing that, one found by reflection, which fills modules before services. The first
 * GetServiceProvider builds the provider and starts every module with it. Configure is refused
 * after that, so registration must finish before any service is requested.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Xml;

internal sealed class ServiceHost
{
	/// <summary>
	/// Raises both thread-pool minimums to at least 500, capped by the maximums: a minimum of 8
	/// becomes 500, but a maximum of 200 caps it at 200.
	/// </summary>
	private ServiceHost()
	{
		this.services = new ServiceCollection();
		this.modules = new ServiceHost.ModuleCollection(this);
		int minWorkerThreads;
		int minIoThreads;
		ThreadPool.GetMinThreads(out minWorkerThreads, out minIoThreads);
		minWorkerThreads = Math.Max(minWorkerThreads, 500);
		minIoThreads = Math.Max(minIoThreads, 500);
		int maxWorkerThreads;
		int maxIoThreads;
		ThreadPool.GetMaxThreads(out maxWorkerThreads, out maxIoThreads);
		minWorkerThreads = Math.Min(minWorkerThreads, maxWorkerThreads);
		minIoThreads = Math.Min(minIoThreads, maxIoThreads);
		ThreadPool.SetMinThreads(minWorkerThreads, minIoThreads);
	}

	private static ServiceHost GetInstance()
	{
		// The bootstrapper set at the first call decides the host; setting one later has no effect
		// on it.
		if (ServiceHost.instance == null)
		{
            object obj = SyncRoot;
			lock (obj)
			{
				if (ServiceHost.instance == null)
				{
					ServiceHost.instance = (ServiceHost.bootstrapper ?? ServiceHost.CreateDefaultBootstrapper()).Create();
				}
			}
		}
		return ServiceHost.instance;
	}

	public static IServiceProvider GetServiceProvider()
	{
		if (ServiceHost.GetInstance().provider == null)
		{
			object obj = ServiceHost.SyncRoot;
			lock (obj)
			{
				// Modules start inside the lock right after assignment, so each gets a non-null
				// provider, exactly once.
				if (ServiceHost.GetInstance().provider == null)
				{
					ServiceHost.GetInstance().provider = roi.evoi(ServiceHost.GetInstance().services);
					ServiceHost.GetInstance().modules.StartModules();
				}
			}
		}
		return ServiceHost.GetInstance().provider;
	}

	public static T GetService2<T>()
	{
		// A null service gives null for a reference T and throws on unboxing for a value type T.
		return (T)((object)ServiceHost.GetServiceProvider().GetService(typeof(T)));
	}

	public static void Configure(Action<IServiceRegistry> configure)
	{
		if (ServiceHost.GetInstance().provider != null)
		{
			throw new ApplicationException(StringTable.gike(-259660594));
		}
		configure(ServiceHost.GetInstance().services);
	}

	public static void SetBootstrapper(ServiceHost.HostBootstrapper value)
	{
		ServiceHost.bootstrapper = value;
	}

	private static ServiceHost.HostBootstrapper CreateDefaultBootstrapper()
	{
		Type serviceType = typeof(ServiceHost.HostBootstrapper);
		Type excludedType = typeof(ServiceHost.ConfigModuleLoader);
		// Takes the first type assignable to HostBootstrapper other than the base and
		// ConfigModuleLoader; First throws when none qualifies.
		return Activator.CreateInstance((from m in typeof(ServiceHost).Assembly.GetTypes()
			where m != null && serviceType.IsAssignableFrom(m)
			select m).First((Type m) => m != serviceType && m != excludedType)) as ServiceHost.HostBootstrapper;
	}

	public static readonly object SyncRoot = new object();

	private static ServiceHost instance = null;

	private static ServiceHost.HostBootstrapper bootstrapper = null;

	private readonly ServiceHost.ModuleCollection modules;

	private readonly ServiceCollection services;

	private ServiceContainer provider = null;

	private ServiceHost.HostLifecycle lifecycle = null;

	private sealed class ModuleCollection : Collection<ILayoutSink>, IModuleList, ICollection<ILayoutSink>, IEnumerable<ILayoutSink>, IEnumerable
	{
		public ModuleCollection(ServiceHost owner)
		{
			this.owner = owner;
		}

		protected override void InsertItem(int index, ILayoutSink item)
		{
			// A second item of the same runtime type is dropped silently; only inserted items
			// receive the owner's services.
			if (Enumerable.Count(this, (ILayoutSink existing) => existing.GetType() == item.GetType()) > 0)
			{
				return;
			}
			base.InsertItem(index, item);
			item.__n5c7319efc3e5b4246464011c(this.owner.services);
		}

		public void StartModules()
		{
			foreach (ILayoutSink module in this)
			{
				module.__n902ff189e378a5b75f9aceac(this.owner.provider);
			}
		}

		private readonly ServiceHost owner;
	}

	internal abstract class HostBootstrapper
	{
		public virtual void Initialize(IServiceRegistry services)
		{
		}

		public virtual void Initialize(IModuleList modules)
		{
		}

		internal ServiceHost Create()
		{
			ServiceHost host = new ServiceHost();
			// Modules are filled before services, so each added module sees services before the
			// bootstrapper's own registrations.
			this.Initialize(host.modules);
			this.Initialize(host.services);
			return host;
		}
	}

	private sealed class ConfigModuleLoader : ServiceHost.HostBootstrapper
	{
		public override void Initialize(IModuleList modules)
		{
			// The snapshot is taken once, so assemblies loaded by earlier entries are reached
			// through Assembly.Load, not through this list.
			System.Reflection.Assembly[] loadedAssemblies = AppDomain.CurrentDomain.GetAssemblies().ToArray<System.Reflection.Assembly>();
			// A null XmlResolver keeps external DTDs and entities from being resolved.
			XmlDocument xmlDocument = new XmlDocument
			{
				XmlResolver = null
			};
			xmlDocument.Load(StringTable.gike(-259660533));

			foreach (object obj in xmlDocument.DocumentElement.SelectNodes(StringTable.gike(-259660501)))
			{
				XmlNode xmlNode = (XmlNode)obj;
				// The attribute names the type and the inner text the assembly; a type not found
				// yields null, which makes Activator.CreateInstance throw.
				string typeAttrName = xmlNode.Attributes[StringTable.gike(-259660579)].Value;
				string innerText = xmlNode.InnerText;
				Func<System.Reflection.Assembly, bool> hasTargetName = (System.Reflection.Assembly a) => a.GetName().Name == innerText;
				System.Reflection.Assembly assembly = loadedAssemblies.Where(hasTargetName).FirstOrDefault();
				if (assembly == null)
				{
					assembly = System.Reflection.Assembly.Load(innerText);
				}
				ILayoutSink module = (ILayoutSink)Activator.CreateInstance(assembly.GetType(typeAttrName));
				modules.Add(module);
			}
			base.Initialize(modules);
		}
	}

	/// <summary>
	/// Forwards start, stop, pause and resume to a LifecycleEngine built from the host.
	/// </summary>
	internal sealed class HostLifecycle
	{
		public HostLifecycle(IEngineHost host)
		{
			this.engine = new LifecycleEngine(host);
		}

		public void StartEngine()
		{
			this.engine.dnhw();
		}

		public void StopEngine()
		{
			this.engine.dnhx();
		}

		public void PauseEngine()
		{
			this.engine.dnii();
		}

		public void ResumeEngine()
		{
			this.engine.dnij();
		}

		private readonly LifecycleEngine engine;
	}
}
