/*
 * Registers telemetry services in a ServiceCollection through a builder that is handed to a
 * caller's configure action. Constructing the TelemetryBuilder already registers transient
 * factories for default PogFactory, TracerFactory and ResultProvider, and for LazyHelperBase,
 * SymbolScope and LogSinkBase. The builder's methods then add further registrations: a logger with
 * a ResultProvider, a LogSinkBase instance, a Meter with a PogFactory, or an ActivitySource with a
 * TracerFactory. Each builder method returns the builder so that calls can chain. Factory
 * delegates are created on first use and cached in static fields, so repeated setup reuses them.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.Metrics;
using Microsoft.Extensions.Logging;

internal static partial class TelemetryExtensions
{
	public static ServiceCollection AddTelemetry(this ServiceCollection services)
	{
		// With no configure action a cached no-op is used, so only the constructor's registrations
		// are made.
		Action<ILogSink> configure = ActionCache.CachedAction;
		if (configure == null)
		{
			configure = new Action<ILogSink>(ActionCache.Instance.IgnoreTelemetry);
			ActionCache.CachedAction = configure;
		}
		AddTelemetry(services, configure);
		return services;
	}

	public static ServiceCollection AddTelemetry(this ServiceCollection services, Action<ILogSink> configure)
	{
		// Registration happens while the builder is constructed, so the defaults are in place
		// before configure adds to them.
		configure.Invoke(new TelemetryBuilder(services));
		return services;
	}

	public static ILogSink ApplyLogger(this ILogSink sink, LogSinkBase options)
	{
		// Works only on sinks made by AddTelemetry; any other ILogSink implementation makes the
		// cast throw InvalidCastException.
		return ((TelemetryBuilder)sink).ConfigureLoggingOptions(options);
	}

	[Serializable]
	private sealed class ActionCache
	{
		public static Action<ILogSink> CachedAction;

		public static readonly ActionCache Instance = new ActionCache();

		internal void IgnoreTelemetry(ILogSink sink)
		{
		}
	}

	private sealed partial class TelemetryBuilder : ILogSink
	{
		private readonly ServiceCollection services;

		public TelemetryBuilder(ServiceCollection services)
		{
			this.services = services;
			// Each AddTransient returns the collection, which is passed into the next call to
			// chain the registrations.
			ServiceCollection registered = ServiceCollectionExtensions.AddTransient<PogFactory>(services, FactoryCache.CachedAaylFactory ?? (FactoryCache.CachedAaylFactory = new Func<IServiceProvider, PogFactory>(FactoryCache.Instance.CreateAayl)));
			ServiceCollectionExtensions.AddTransient<ResultProvider>(ServiceCollectionExtensions.AddTransient<TracerFactory>(registered, FactoryCache.CachedAbkeFactory ?? (FactoryCache.CachedAbkeFactory = new Func<IServiceProvider, TracerFactory>(FactoryCache.Instance.CreateAbke))), FactoryCache.CachedHvgFactory ?? (FactoryCache.CachedHvgFactory = new Func<IServiceProvider, ResultProvider>(FactoryCache.Instance.CreateHvg)));
			ServiceCollectionExtensions.AddTransient<LogSinkBase>(ServiceCollectionExtensions.AddTransient<SymbolScope>(ServiceCollectionExtensions.AddTransient<LazyHelperBase>(services, FactoryCache.CachedLazyHelperFactory ?? (FactoryCache.CachedLazyHelperFactory = new Func<IServiceProvider, LazyHelperBase>(FactoryCache.Instance.CreateLazyHelper))), FactoryCache.CachedCylFactory ?? (FactoryCache.CachedCylFactory = new Func<IServiceProvider, SymbolScope>(FactoryCache.Instance.CreateSymbolScope))), FactoryCache.CachedAaibFactory ?? (FactoryCache.CachedAaibFactory = new Func<IServiceProvider, LogSinkBase>(FactoryCache.Instance.CreateLogSink)));
		}

		public ILogSink WithLogger(ILogger logger)
		{
			// The given logger instance is registered as is; its ResultProvider factory is added
			// after the constructor's default one.
			ServiceCollection registered = ServiceCollectionExtensions.AddTransient<ILogger>(this.services, logger);
			ServiceCollectionExtensions.AddTransient<ResultProvider>(registered, FactoryCache.CachedHvgLoggerFactory ?? (FactoryCache.CachedHvgLoggerFactory = new Func<IServiceProvider, ResultProvider>(FactoryCache.Instance.CreateLoggingResultProvider)));
			return this;
		}

		public ILogSink ConfigureLoggingOptions(LogSinkBase options)
		{
			ServiceCollectionExtensions.AddTransient<LogSinkBase>(this.services, options);
			return this;
		}

		public ILogSink Clear()
		{
			// Registers a Meter factory and a second PogFactory factory, added after the
			// constructor's default one.
			ServiceCollection registered = ServiceCollectionExtensions.AddTransient<Meter>(this.services, FactoryCache.CachedMeterFactory ?? (FactoryCache.CachedMeterFactory = new Func<IServiceProvider, Meter>(FactoryCache.Instance.CreateMeter)));
			ServiceCollectionExtensions.AddTransient<PogFactory>(registered, FactoryCache.CachedAaylMetricsFactory ?? (FactoryCache.CachedAaylMetricsFactory = new Func<IServiceProvider, PogFactory>(FactoryCache.Instance.CreateMetricsFactory)));
			return this;
		}

		public ILogSink Reset()
		{
			// Pairs an ActivitySource factory with a second TracerFactory factory, added after the
			// default.
			ServiceCollection registered = ServiceCollectionExtensions.AddTransient<ActivitySource>(this.services, FactoryCache.CachedActivitySourceFactory ?? (FactoryCache.CachedActivitySourceFactory = new Func<IServiceProvider, ActivitySource>(FactoryCache.Instance.CreateActivitySource)));
			ServiceCollectionExtensions.AddTransient<TracerFactory>(registered, FactoryCache.CachedAbkeTraceFactory ?? (FactoryCache.CachedAbkeTraceFactory = new Func<IServiceProvider, TracerFactory>(FactoryCache.Instance.CreateTraceFactory)));
			return this;
		}

		[Serializable]
		internal sealed partial class FactoryCache
		{
			public static Func<IServiceProvider, PogFactory> CachedAaylFactory;

			public static Func<IServiceProvider, TracerFactory> CachedAbkeFactory;

			public static Func<IServiceProvider, ResultProvider> CachedHvgFactory;

			public static Func<IServiceProvider, LazyHelperBase> CachedLazyHelperFactory;

			public static Func<IServiceProvider, SymbolScope> CachedCylFactory;

			public static Func<IServiceProvider, LogSinkBase> CachedAaibFactory;

			public static Func<IServiceProvider, ResultProvider> CachedHvgLoggerFactory;

			public static Func<IServiceProvider, Meter> CachedMeterFactory;

			public static Func<IServiceProvider, PogFactory> CachedAaylMetricsFactory;

			public static Func<IServiceProvider, ActivitySource> CachedActivitySourceFactory;

			public static Func<IServiceProvider, TracerFactory> CachedAbkeTraceFactory;

			/// <summary>
			/// Target of the cached delegates; the static fields start null and are filled the
			/// first time each registration runs.
			/// </summary>
			public static readonly FactoryCache Instance = new FactoryCache();

			internal PogFactory CreateAayl(IServiceProvider provider)
			{
				// Returns the shared default instance rather than creating one.
				return PogFactory.Default;
			}

			internal TracerFactory CreateAbke(IServiceProvider provider)
			{
				return TracerFactory.Default;
			}

			internal ResultProvider CreateHvg(IServiceProvider provider)
			{
				return ResultProvider.Default;
			}

			internal Meter CreateMeter(IServiceProvider provider)
			{
				// Each call builds a new Meter; it and the ActivitySource below are given the same
				// name.
				return new Meter(StringDecoder2.GetString(1580451562));
			}

			internal ActivitySource CreateActivitySource(IServiceProvider provider)
			{
				return new ActivitySource(StringDecoder2.GetString(1580451562), string.Empty);
			}
		}
	}
}
