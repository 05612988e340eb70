/*
 * Copies transform lists: Clone builds a new list of cloned items. CloneWithTransform also calls
 * chut.cosz(Node3.zir.gnll, true) on the copy, on each copied item and on each item's Matrix.
 */
using System.Runtime.InteropServices;

/// <summary>
/// Represents a list of SVGTransform.
/// </summary>
[ComVisible(true)]
[Scriptable]
[DomName("SVGTransformList")]
[Priority(PriorityLevel.Full)]
internal sealed class SvgTransformList : ItemList5<TransformItem>
{
    internal override object Clone()
    {
        SvgTransformList nl = new SvgTransformList();
        foreach (TransformItem v in this)
            nl.ecui((TransformItem)v.Clone());
        return nl;
    }

    internal override ICloneableValue CloneWithTransform()
    {
        SvgTransformList nl = (SvgTransformList)Clone();
        nl.chut.cosz(Node3.zir.gnll, true);
        foreach (TransformItem i in nl)
        {
            i.chut.cosz(Node3.zir.gnll, true);
            i.Matrix.chut.cosz(Node3.zir.gnll, true);
        }

        return nl;
    }

    public override string ToString()
    {
        // The text form comes from ConverterRegistry for this type.
        return ConverterRegistry.FormatValue<SvgTransformList>(this);
    }
}
