/*
 * Registers ImageExporter3 as a transient IDocumentExporter, so each resolution builds a new
 * exporter.
 */
using System;

internal struct RegisteredKindFourteen : IServiceModule
{
    public void ConfigureServices(ServiceCollection services)
    {
        Func<IServiceProvider, IDocumentExporter> func = (IServiceProvider provider) => new ImageExporter3();
        ServiceCollectionExtensions.AddTransient<IDocumentExporter>(services, func);
    }
}
