/*
 * Defines a composite, pinned node of FieldIf kind whose length starts at 1 and whose position is
 * stored separately. GetItems flattens the items of every element in Extent() into one sequence.
 */
using System;
using System.Collections.Generic;
using System.Linq;

internal sealed class NodeGroup2 : NodeTraversal, IStreamWriter, IContentWriter, IPropertySet, IDisposable, IIrxSource
{
    private int length = 0;
    private int position = 0;

    public NodeGroup2(NodeOptions parentNode) : base(parentNode)
    {
        SetLength(1);
    }

    public override bool IsComposite()
    {
        return true;
    }

    public int GetLength()
    {
        return length;
    }

    public override Type[] Types()
    {
        return new Type[] { typeof(FilterGroup), typeof(UnitKindProvider) };
    }
    public void SetLength(int value)
    {
        length = value;
    }
    public override bool IsPinned()
    {
        return true;
    }

    public int GetPosition()
    {
        return position;
    }

    public void SetPosition(int value)
    {
        position = value;
    }

    public override NodeKind8 Font()
    {
        return NodeKind8.FieldIf;
    }

    public IEnumerable<IExtendedWriter> GetItems()
    {
        // Each element of Extent must be both IPropertySet and IIrxSource or a cast fails.
        // SelectMany is lazy, so the cast to IIrxSource fails only while the result is enumerated.
        return ((IEnumerable<IPropertySet>)Extent()).SelectMany((IPropertySet item) => ((IIrxSource)item).GetItems());
    }
}
