/*
 * Maps a contiguous range of slots, starting at first, to Vector3D points built from a list of
 * values. It keeps the source list so GetSlots can return it together with the slot count, and the
 * protected setter grows the point list at either end.
 */
using System.Collections.Generic;

sealed class MathMLParallelNode : BoundedSlots
{
    readonly DocumentContext source;
    readonly List<Vector3D> points = new List<Vector3D>();
    
    /// <summary>
    /// The range runs from first to first + count - 1: first 10 with 3 values covers 10 to 12, and
    /// an empty list gives an end one below the start.
    /// </summary>
    public MathMLParallelNode(int first, IMutableNodeList values) : base(first, first + values.GetCount() - 1)
    {
        for (int i = 0; i < values.GetCount(); ++i)
        {
            // All three coordinates are read from the same element i.
            Vector3D point = new Vector3D(values[i].GetSm().DoubleValue(), values[i].GetSm().DoubleValue(), values[i].GetSm().DoubleValue());
            points.Add(point);
        }
        source = values;
    }
    
    public override Vector3D GetSlot(int index)
    {
        if (IsSlotUsed(index))
        {
            return points[index - GetSlotCount()];
        }
        return Vector3D.Origin;
    }
    
    /// <summary>
    /// Accepts GetSlotCount() - 1, GetUsedCount() + 1 or an index already in use, and refuses every
    /// other index.
    /// </summary>
    public override bool TrySetSlot(int index, Vector3D value)
    {
        if (GetSlotCount() - 1 == index)
            return true;
        if (GetUsedCount() + 1 == index)
            return true;
        if (IsSlotUsed(index))
            return true;
        return false;
    }
    
    public override IStreamObject[] GetSlots()
    {
        INumericValue first = PdfObjectFactory.CreateNumber(GetSlotCount());
        // Pairs the slot count with an array made from the list kept at construction.
        IMutableNodeList values = PdfObjectFactory.CreateArray(source);
        return new IStreamObject[]{first, values};
    }
    
    /// <summary>
    /// An index equal to GetSlotCount() - 1 is inserted at the front and stored in fxns, and one
    /// equal to GetUsedCount() + 1 is appended and stored in fxnt. Any other index, including a
    /// used one that TrySetSlot accepts, changes nothing.
    /// </summary>
    protected override void __n19064f215bece4d9487c1cfe(int index, Vector3D value)
    {
        if (GetSlotCount() - 1 == index)
        {
            fxns = index;
            points.Insert(0, value);
        }
        if (GetUsedCount() + 1 == index)
        {
            fxnt = index;
            points.Add(value);
        }
    }
    
}
