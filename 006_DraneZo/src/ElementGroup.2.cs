/*
 * Groups content nodes: ElementGroup passes ApplyToChildren and RenderChildren on to each child in
 * turn. MergeStyleInto copies its horizontal alignment and any nonzero left margin onto a
 * GroupNode2 target before the base merge. ElementGroupLabel supplies a fixed looked-up label.
 */
using System;

#pragma warning disable 1591
/// <summary>
/// Internal. For storing block contents.
/// </summary>
internal sealed class ElementGroup : ContentNode
{
    override internal void ApplyToChildren(ref ActionReader a, ref AttributeSet b)
    {
        foreach (var o in this)
            o.ApplyToChildren(ref a, ref b);
    }

    override internal void MergeStyleInto(ContentNode a)
    {
        if (!(a is GroupNode2)) throw new ArgumentException(StringTable5.Lookup(-844711208));
        if (dxvy().dtcd(PropertyKey.HorizontalAlignment))
            a.dxvy().dtcc(PropertyKey.HorizontalAlignment, dxvy()[PropertyKey.HorizontalAlignment]);

        if (dxvy().dtcd(PropertyKey.LeftMargin))
        {
            var leftIndent = (float)dxvy()[PropertyKey.LeftMargin];
            // A zero left margin adds nothing; a nonzero one is merged as a ColumnWidth built from
            // that value.
            if (leftIndent != 0f)
                a.MergeStyleInto(new ColumnWidth(leftIndent, false));
        }

        base.MergeStyleInto(a);
    }

    override internal void RenderChildren(IPathWriter a)
    {
        // The group's own properties go to the writer before any child is rendered, and Begin is
        // called only after the last child.
        a.Apply(dxvy());

        foreach (var el in this)
            el.RenderChildren(a);

        a.Begin();
    }
}

internal sealed class ElementGroupLabel : gpi
{
    protected override string GetLabel()
    {
        return StringTable5.Lookup(-844676845);
    }
}
