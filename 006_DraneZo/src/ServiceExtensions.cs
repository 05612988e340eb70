/*
 * Registers a transient IFieldCatalog whose factory is CreateCatalog on an options object holding
 * the given paths and recursive flag.
 */
using System;

internal static partial class ServiceExtensions
{
	public static IServiceCollection AddResourceProvider(this IServiceCollection services, string[] paths, bool recursive)
	{
		ResourceOptions options = new ResourceOptions();
		options.Paths = paths;
		options.Recursive = recursive;
		// Every resolution calls CreateCatalog on this one options instance, so all catalogs see
		// the same settings.
		ServiceCollectionExtensions.AddTransient<IFieldCatalog>(services, new Func<IServiceProvider, IFieldCatalog>(options.CreateCatalog));
		return services;
	}

	private sealed partial class ResourceOptions
	{
		public string[] Paths;
		public bool Recursive;
	}
}
