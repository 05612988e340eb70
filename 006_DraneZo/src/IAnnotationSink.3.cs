/// <summary>
/// Declares a sink that processes a whole document session in one call.
/// </summary>
internal interface IAnnotationSink
{
    void Process(IDocumentSession session);
}
