/*
 * Builds an ItemList by reading point and integer pairs from a stream until it is exhausted,
 * turning each pair into a LabelPosition.
 */
using System.Collections.Generic;
using System.Linq;

#pragma warning disable CS1591

internal sealed class ItemList : Pair6
{
    private LabelPosition[] items;

    public ItemList(LabelPosition[] a) : base(4, 8)
    {
        items = a;
    }

    public LabelPosition[] GetItems()
    {
        return items;
    }

    public static ItemList ReadItems(ReaderStream a)
    {
        System.Collections.Generic.List<LabelPosition> b = new System.Collections.Generic.List<LabelPosition>();
        // Each pair reads the point first, then the integer, through newly created readers. A
        // stream already at its end yields an empty array.
        while (!a.IsAtEnd())
        {
            System.Drawing.PointF c = a.CreatePointReader().ReadPoint();
            int d = a.CreateTextReader().ReadInt();
            b.Add(new LabelPosition(c, d));
        }
        return new ItemList(b.ToArray());
    }
}
