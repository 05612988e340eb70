/// <summary>
/// Element bound to a document context, storing one tag string.
/// </summary>
internal sealed class TaggedHandle : ElementBase3 {
    private readonly string tag;

    public TaggedHandle(DocumentContext context, string tag) : base(context) {
        this.tag = tag;
    }
}
