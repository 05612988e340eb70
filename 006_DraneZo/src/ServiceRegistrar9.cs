using System;

internal partial struct ServiceRegistrar9 : IServiceModule
{
	public void ConfigureServices(ServiceCollection services)
	{
		// Each factory delegate is created once and cached in a static field, so repeated calls to
		// ConfigureServices reuse the same delegate instance.
		Func<IServiceProvider, IBatchProcessor> processorFactory = FactoryCache.ProcessorFactory;
		if (processorFactory == null)
		{
			processorFactory = new Func<IServiceProvider, IBatchProcessor>(FactoryCache.Instance.CreateProduct);
			FactoryCache.ProcessorFactory = processorFactory;
		}
		// Batch processors are transient: every resolution produces a new PageRenderer.
		ServiceCollectionExtensions.AddTransient<IBatchProcessor>(services, processorFactory);

		Func<IServiceProvider, IElementFactory> elementFactory = FactoryCache.ResultFactory;
		if (elementFactory == null)
		{
			elementFactory = new Func<IServiceProvider, IElementFactory>(FactoryCache.Instance.CreateElementFactory);
			FactoryCache.ResultFactory = elementFactory;
		}
		// Element factories and metric calculators are scoped, so one instance is shared within a
		// scope.
		ServiceCollectionExtensions.AddScoped<IElementFactory>(services, elementFactory);

		Func<IServiceProvider, IMetricCalculator2> calculatorFactory = FactoryCache.PageFactory;
		if (calculatorFactory == null)
		{
			calculatorFactory = new Func<IServiceProvider, IMetricCalculator2>(FactoryCache.Instance.CreateMetricCalculator);
			FactoryCache.PageFactory = calculatorFactory;
		}
		ServiceCollectionExtensions.AddScoped<IMetricCalculator2>(services, calculatorFactory);
	}

	public void ApplyOptions(ServiceContainer3 container)
	{
	}

	[Serializable]
	private sealed partial class FactoryCache
	{
		public static Func<IServiceProvider, IBatchProcessor> ProcessorFactory;
		public static Func<IServiceProvider, IElementFactory> ResultFactory;
		public static Func<IServiceProvider, IMetricCalculator2> PageFactory;
		public static readonly FactoryCache Instance = new FactoryCache();

		internal IBatchProcessor CreateProduct(IServiceProvider provider)
		{
			return new PageRenderer();
		}
	}
}
