/// <summary>
/// A DOM event created under a name from the string table. It carries a document context as its
/// source and a text sink as its target, both set in the constructor and only read afterwards.
/// </summary>
internal sealed class WrappedError : DomEvent
{
    private DocumentContext source;
    private ITextSink2 target;

    public WrappedError(DocumentContext source, ITextSink2 target) : base(StringTable5.Lookup(-844901726))
    {
        SetSource(source);
        SetTarget(target);
    }

    internal DocumentContext Source() { WrappedError self = this; DocumentContext result = self.source; return result; }
    private void SetSource(DocumentContext value) { source = value; }
    internal ITextSink2 Target2() { WrappedError self = this; ITextSink2 result = self.target; return result; }
    private void SetTarget(ITextSink2 value) { target = value; }
}
