/*
 * A node holding a list of integer indexes tagged with a kind value. It prints a prefix, an
 * optional word for the kind and then the indexes in braces.
 */
using System.Collections.Generic;

internal sealed class IndexListNode : CountSource2
{
    private System.Collections.Generic.List<int> indices;
    internal IndexListNode
    (ColorSpaceKind3
    kind, System.Collections.Generic.List<int> indices)
        : base((byte)kind, NodeKind9.IndexList)
    {
        this.indices = indices;
    }

    internal System.Collections.Generic.List<int> GetIndices()
    {

        return indices;
    }

    /// <summary>
    /// Kinds 1 and 0 each add their own table text before the list; kind 2 and any other value add
    /// nothing.
    /// </summary>
    internal override void WriteBody(DocumentPrinter printer)
    {
        printer.AppendPrefixed(StringTable5.Lookup(-843645042));

        switch (GetKind())
        {
            case 1:
                printer.AppendText(StringTable5.Lookup(-843645027));
                break;
            case 0:
                printer.AppendText(StringTable5.Lookup(-843645023));
                break;
            case 2:
                break;
        }

        printer.WriteBracedList(indices);
    }
    public override void Dispose()
    {
        indices.Clear();
        indices = null;
    }

    /// <summary>
    /// The clone receives the same list object, not a copy, so Dispose on either node clears the
    /// indexes seen by both.
    /// </summary>
    internal override Node2 Clone()
    {
        return new IndexListNode((ColorSpaceKind3)GetKind(), indices);
    }
}
