/// <summary>
/// Mutable frame that holds a text element together with an index and a depth.
/// </summary>
internal sealed class TraversalFrame {
    public TextElement2 Element;
    public int Index;
    public int Depth;
}
