/*
 * Keeps chart points in InnerList, attaching each new point to this collection and initializing it
 * as it is added. Besides indexed access, it offers copies sorted by angle or by value using
 * insertion sort, the sum of all values, and the smallest nonzero magnitude.
 */
using System;
using System.Collections;

internal sealed class DataPointCollection : ItemCollectionBase
{
    internal DataPointCollection(ChartElement chart, DataPoint point) : base(chart, point)
    {
    }

    internal ChartSeriesNode GetOwner2()
    {
        return (ChartSeriesNode)owner;
    }

    /// <summary>
    /// An index out of range, which includes any index on an empty list, returns null rather than
    /// throwing.
    /// </summary>
    public ChartElement3 GetPointAt(int index)
    {
        if (index < 0 || index > Count - 1)
        {
            return null;
        }
        return (ChartElement3)InnerList[index];
    }

    internal ChartTitle GetOwnerSheet()
    {
        return (ChartTitle)context;
    }

    /// <summary>
    /// Returns the index of the new point, which is the last position in the list.
    /// </summary>
    internal int AddPoint(ChartElement3 point)
    {
        InnerList.Add(point);
        point.SetSource(this);
        point.OnInitialize();
        return InnerList.Count - 1;
    }

    /// <summary>
    /// Builds the point from the collection's context and the given value, then adds it through
    /// AddPoint.
    /// </summary>
    public override DrawingObject ResolveScaled(double value)
    {
        ChartElement3 point = new ChartElement3((ChartTitle)context, value);
        AddPoint(point);
        return point;
    }

    internal ArrayList GetSortedByCategory()
    {
        ArrayList sorted = new ArrayList();
        for (int k = 0; k < InnerList.Count; k++)
        {
            int j;
            ChartElement3 point = GetPointAt(k);
            if (k == 0)
            {
                sorted.Add(point);
            }
            else
            {
                bool inserted = false;
                // Inserts before the first element with a strictly greater angle, giving ascending
                // order with equal angles kept in list order. For example, angles 30, 10, 30 give
                // 10, then the first 30, then the second.
                for (j = 0; j < sorted.Count; j++)
                {
                    if (((ChartElement3)sorted[j]).GetAngle() > point.GetAngle())
                    {
                        sorted.Insert(j, point);
                        inserted = true;
                        break;
                    }
                }
                if (!inserted)
                {
                    sorted.Add(point);
                }
            }
        }
        return sorted;
    }

    internal double SumValues()
    {
        double total = 0.0;
        foreach (ChartElement3 point in InnerList)
        {
            total += point.GetMargin();
        }
        return total;
    }

    internal ArrayList GetSortedByValue()
    {
        ArrayList sorted = new ArrayList();
        for (int k = 0; k < InnerList.Count; k++)
        {
            int j;
            ChartElement3 point = GetPointAt(k);
            if (k == 0)
            {
                sorted.Add(point);
            }
            else
            {
                bool inserted = false;
                // Inserts before the first element with a smaller value, giving descending order;
                // ties stay in list order.
                for (j = 0; j < sorted.Count; j++)
                {
                    if (((ChartElement3)sorted[j]).GetMargin() < point.GetMargin())
                    {
                        sorted.Insert(j, point);
                        inserted = true;
                        break;
                    }
                }
                if (!inserted)
                {
                    sorted.Add(point);
                }
            }
        }
        return sorted;
    }

    /// <summary>
    /// Ignores null points and zero values, and compares absolute values: values -3, 0, 2 give 3
    /// and then 2. Returns 0 when no point has a nonzero value.
    /// </summary>
    internal double MinPositiveValue()
    {
        double min = 0.0;
        double magnitude;
        bool first = true;
        foreach (ChartElement3 point in InnerList)
        {
            if (point != null)
            {
                magnitude = Math.Abs(point.GetMargin());
                if (first && magnitude > 0.0)
                {
                    min = magnitude;
                    first = false;
                }
                if (magnitude > 0.0 && magnitude < min)
                {
                    min = magnitude;
                }
            }
        }
        return min;
    }
}
