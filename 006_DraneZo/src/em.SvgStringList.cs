/*
 * A script-visible list of strings. CreateInstance builds a new list and appends each item in
 * order, and ToString serializes the list through SerializerRegistry.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[Tag("SVGStringList")]
[Scope(ElementKind.All)]
internal sealed class SvgStringList : TrackedList<string>
{
    internal override object CreateInstance()
    {
        SvgStringList copy = new SvgStringList();
        foreach (string item in this)
            copy.AppendItem(item);
        return copy;
    }

    public override string ToString() => SerializerRegistry.Serialize<SvgStringList>(this);
}
