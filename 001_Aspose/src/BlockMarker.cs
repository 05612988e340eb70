/// <summary>
/// An HtmlNode that additionally carries a Level number and an IsEnd flag.
/// </summary>
internal sealed class BlockMarker : HtmlNode {
    internal int Level;
    internal bool IsEnd;
    internal BlockMarker(ContentKind2 contentKind, ElementKind elementKind, string name) : base(contentKind, elementKind, name) {
    }
}
