/*
 * Registers RenderProvider as a transient IRenderer3, so each resolution builds a new instance;
 * Initialize does nothing.
 */
using System;

internal struct ProviderRegistration : IElementRewriter
{
	public void Configure(IServiceCollection services)
	{
		IServiceCollection collection = services;
		ServiceCollectionExtensions.AddTransient<IRenderer3>(collection, (IServiceProvider sp) => new RenderProvider());
	}

	public void Initialize(ConfigurationOptions options)
	{
	}
}
