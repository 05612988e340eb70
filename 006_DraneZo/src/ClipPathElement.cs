/// <summary>
/// Exposes the clipPathUnits and transform values through lazily built wrappers. Each getter
/// creates its wrapper on first read, passing this element and decoded strings, then caches it in a
/// field and returns the wrapper's typed value on every read.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Scriptable]
[Tag("SVGClipPathElement")]
[Scope(ElementKind.Graphics)]
internal sealed class ClipPathElement : SvgElement, IElementLink {
    private NameIndexTable clipPathUnits;
    private TransformAttribute transform;
    [Tag("clipPathUnits")]
    public BlendMode5 ClipPathUnits {
        get {
            if (clipPathUnits == null)
                clipPathUnits = new NameIndexTable(this, StringDecoder2.GetString(1580387202), StringDecoder2.GetString(1580336174));
            return clipPathUnits.GetTypedValue();
        }
    }
    [Tag("transform")]
    public CombinedMap Transform {
        get {
            if (transform == null)
                transform = new TransformAttribute(this, StringDecoder2.GetString(1580706934), AttributeKind.Transform);
            return transform.GetTypedValue();
        }
    }
}
