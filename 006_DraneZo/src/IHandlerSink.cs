/// <summary>
/// Attaches an IDocumentWriter to the implementing handler sink.
/// </summary>
internal interface IHandlerSink {
    void Attach(IDocumentWriter writer);
}
