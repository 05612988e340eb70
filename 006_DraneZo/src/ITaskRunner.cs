/// <summary>
/// Contract that runs work against a document serializer supplied by the caller.
/// </summary>
internal interface ITaskRunner
{
    void Run(IDocumentSerializer2 serializer);
}
