/// <summary>
/// Has one Process method that takes an IDocumentHost.
/// </summary>
internal interface IOperationSink2
{
    void Process(IDocumentHost host);
}
