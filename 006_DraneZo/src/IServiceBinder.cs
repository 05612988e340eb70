/// <summary>
/// Resolves a Location from a ksb, creates a data handle and a host from an IBrowserWindow, and
/// builds an IConsole from a service provider.
/// </summary>
internal interface IServiceBinder : nb, IQueryBase
{
    Location Resolve(ksb p0);
    IDataHandle Create(IBrowserWindow p0);
    htg CreateHost(IBrowserWindow p0);
    IConsole Build(System.IServiceProvider p0);
}
