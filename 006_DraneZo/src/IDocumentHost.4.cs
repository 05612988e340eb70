/// <summary>
/// Opens documents from an OpenRequest, gives per-window property sinks and models, and gets an
/// IConsole from services.
/// </summary>
internal interface IDocumentHost :
    IHostBase,
    IProviderBase
{
    DocumentHandle Open(OpenRequest p0);

    IPropertySink GetPropertySink(IWindowObject p0);

    DocumentModel GetModel(IWindowObject p0);

    IConsole GetServices(global::System.IServiceProvider p0);
}
