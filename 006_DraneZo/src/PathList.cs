/*
 * Scriptable list of SvgPoint values. Clone builds a new list holding a fresh instance of each
 * point, and the text form comes from SerializerRegistry.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[Tag("SVGPointList")]
[Scope(ElementKind.Scripted)]
internal sealed class PathList : TrackedList<SvgPoint>
{
    internal override object Clone()
    {
        var copy = new PathList();
        foreach (var point in this)
        {
            copy.AppendItem((SvgPoint)point.CreateInstance());
        }
        return copy;
    }

    public override string ToString()
    {
        return SerializerRegistry.Serialize(this);
    }
}
