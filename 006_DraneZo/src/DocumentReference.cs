/// <summary>
/// An event object that carries a document together with a text source. Both are set once in the
/// constructor through private setters, and the event name passed to the base class comes from
/// StringDecoder2.
/// </summary>
internal sealed class DocumentReference : DomEvent {
    private DomDocument document;
    private ITextSource source;
    public DocumentReference(DomDocument document, ITextSource source) : base(StringDecoder2.GetString(1580366161)) {
        SetDocument(document);
        SetSource(source);
    }
    internal DomDocument GetDocument() {
        return document;
    }
    private void SetDocument(DomDocument value) {
        document = value;
    }
    internal ITextSource GetSource() {
        return source;
    }
    private void SetSource(ITextSource value) {
        source = value;
    }
}
