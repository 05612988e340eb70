/*
 * A composite segment that holds child segments in order. It takes ownership of each child as the
 * child is added, and it forwards visits and point updates to the children in list order.
 */
using System.Collections;
using System.Drawing;

namespace Aspose.Diagram;

internal abstract class ShapeCollection3 : GeometrySegment
{
    private readonly ArrayList items = new ArrayList();

    public override void Apply(NodeVisitor visitor)
    {
        for (int i = 0; i < items.Count; i++)
        {
            GeometrySegment segment = (GeometrySegment)items[i];
            segment.Apply(visitor);
        }
    }

    /// <summary>
    /// SetOwner runs before the child is stored, so only Insert, Add2 and AddRange set ownership.
    /// Segments added through GetItems are not given an owner, and Clear leaves the removed
    /// children's owner unchanged.
    /// </summary>
    public void Insert(int index, GeometrySegment segment)
    {
        segment.SetOwner(this);
        items.Insert(index, segment);
    }

    public int Add2(GeometrySegment segment)
    {
        segment.SetOwner(this);
        return items.Add(segment);
    }

    public void AddRange(GeometrySegment[] segments)
    {
        for (int i = 0; i < segments.Length; i++)
        {
            Add2(segments[i]);
        }
    }

    public bool Contains(object item)
    {
        return items.Contains(item);
    }

    public void Clear()
    {
        items.Clear();
    }

    public GeometrySegment this[int index] => (GeometrySegment)items[index];

    public int Count()
    {
        return items.Count;
    }

    public ArrayList GetItems()
    {
        return items;
    }

    public IEnumerator GetEnumerator()
    {
        return items.GetEnumerator();
    }

    public override void Apply(ref PointF start, ref PointF end, TransformMatrix matrix)
    {
        // The base runs first, then each child in turn with the same start and end references, so
        // each child sees the points as the previous child left them.
        base.Apply(ref start, ref end, matrix);
        foreach (GeometrySegment item in items)
        {
            item.Apply(ref start, ref end, matrix);
        }
    }
}
