/*
 * Registers IValueConverter4 as transient, so every resolution runs the delegate and yields a new
 * DefaultService.
 */
using System;

internal struct ServiceRegistration : IElementRewriter
{
	public void Configure(IServiceCollection services)
	{
		ServiceCollectionExtensions.AddTransient<IValueConverter4>(services, delegate(IServiceProvider provider)
		{
			return new DefaultService();
		});
	}
}
