[System.Runtime.InteropServices.ComVisible(true)]
[Scriptable]
[Tag("SVGNumberList")]
[Scope(ElementKind.Svg)]
internal sealed class SvgNumberList : TrackedList<SvgNumber>
{
    /// <summary>
    /// Creates a copy of the number list.
    /// </summary>
    /// <returns>A copy of the number list.</returns>
    internal override object CreateInstance()
    {
        // Each item is cloned through CreateInstance, so the copy shares no SvgNumber objects with
        // the original.
        SvgNumber item = default;
        var result = new SvgNumberList();
        foreach (var value in this)
        {
            item = value;
            result.AppendItem((SvgNumber)item.CreateInstance());
        }

        return result;
    }

    /// <summary>
    /// Serializes the number list to a string.
    /// </summary>
    /// <returns>The serialized number list.</returns>
    public override string ToString() => SerializerRegistry.Serialize(this);
}
