using System;

/// <summary>
/// Wrapper for service provider object.
/// </summary>
internal interface IDocumentServices : IServiceProvider, IDisposable
{
    /// <summary>
    /// Returns internal context of the service provider.
    /// </summary>
    /// <returns></returns>
    ServiceContext GetServiceContainer();
}
