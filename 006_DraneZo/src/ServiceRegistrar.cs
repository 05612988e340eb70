/*
 * Registers ResourceProvider3 as a transient service whose factory returns a new CodecFactory on
 * each request; ApplyOptions does nothing.
 */
using System;

#nullable enable

internal struct ServiceRegistrar : IServiceModule
{
    public void ConfigureServices(ServiceCollection services)
    {
        static ResourceProvider3 CreateProvider(IServiceProvider provider)
        {
            return new CodecFactory();
        }

        ServiceCollectionExtensions.AddTransient<ResourceProvider3>(services, CreateProvider);
    }

    public void ApplyOptions(ServiceContainer3 container)
    {
    }
}
