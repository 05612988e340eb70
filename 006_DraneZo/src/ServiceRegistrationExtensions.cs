/*
 * Registers two transient service factories, one producing a new DefaultResolver as ResolverBase2
 * and one producing a StringBuilder value provider. Each factory delegate is built once and cached
 * in a static field. AddEntry appends a default ContextProcessor to an attribute list.
 */
using System;

internal static partial class ServiceRegistrationExtensions
{
	public   static AttributeList AddEntry(this AttributeList  a)
	{
		ContextProcessor  a2 = default(ContextProcessor);

		a.Add(a2);
		
		return a;
	}

	[System.Serializable]
	private sealed partial class DelegateCache
	{
		public static readonly DelegateCache instance = new DelegateCache();

		public static System.Func<IServiceProvider, ResolverBase2>resolverFactory;

		internal ResolverBase2 CreateService(IServiceProvider  a)
		{
			return new DefaultResolver();
		}

		public static System.Func<IServiceProvider, ValueProvider<System.Text.StringBuilder>>builderFactory;
	}
	public   static IServiceCollection RegisterServices(this IServiceCollection  a)
	{
		IServiceCollection  a2 = a;

		System.Func<IServiceProvider, ResolverBase2>a3 = ServiceRegistrationExtensions.DelegateCache.resolverFactory;

		// The delegate is created only on the first call and reused by later registrations.
		if(a3 == null)
		{
			a3 = new System.Func<IServiceProvider, ResolverBase2>(ServiceRegistrationExtensions.DelegateCache.instance.CreateService);
			
			ServiceRegistrationExtensions.DelegateCache.resolverFactory = a3;
		}

		// Transient registration calls the factory on every resolve, so each request gets a new
		// DefaultResolver.
		ServiceCollectionExtensions.AddTransient<ResolverBase2>(a2, a3);
		
		IServiceCollection  b = a;

		System.Func<IServiceProvider, ValueProvider<System.Text.StringBuilder>>b2 = ServiceRegistrationExtensions.DelegateCache.builderFactory;

		if(b2 == null)
		{
			b2 = new System.Func<IServiceProvider, ValueProvider<System.Text.StringBuilder>>(ServiceRegistrationExtensions.DelegateCache.instance.CreateBuilderProvider);
			
			ServiceRegistrationExtensions.DelegateCache.builderFactory = b2;
		}

		// Returning the collection lets registrations chain.
		return ServiceCollectionExtensions.AddTransient<ValueProvider<System.Text.StringBuilder>>(b, b2);
	}
}
