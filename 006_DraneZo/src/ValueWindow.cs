/*
 * Represents a numeric window from a fixed low bound to a settable high bound, holding a sorted
 * bucket list of point groups keyed by double. CollectItems flattens every text segment reachable
 * from those points into one list without duplicates.
 */
using System;
using System.Collections.Generic;

internal sealed class ValueWindow
{
    SortedBucketList points;
    double low;
    /// <summary>
    /// Stays 0 until SetHigh is called, so GetRange and GetMidpoint are only meaningful after that
    /// call.
    /// </summary>
    double high;

    public ValueWindow(double low)
    {
        points = new SortedBucketList();
        this.low = low;           
    }

    internal SortedBucketList GetPoints()
    {
        return points;
    }

    internal void SetPoints(SortedBucketList points) 
    { 
        this.points = points;
    }

    internal double GetRange()
    {
        return  GetHigh() - GetLow();            
    }

    internal double GetLow()
    {
        return low;
    }

    internal double GetHigh()
    {
        return high;
    }

    internal void SetHigh(double high)
    {
        this.high = high;
    }

    internal double GetMidpoint()
    {
        // Halves the span and offsets it from low: with low 2 and high 10 the result is 2 + 8 / 2
        // = 6.
        return GetLow() +  (GetHigh() - GetLow()) / 2;
    }

    internal List<TextSegment3> CollectItems()
    {
        List<TextSegment3> list = new List<TextSegment3>();
        // Walks each bucket, then each measurer in the bucket's node list, then each segment group
        // of that measurer's font, by index from 0 to Count - 1.
        foreach (KeyValuePair<double, NodeList> keyValuePair in points)
        {
            foreach (TextMeasurer6 measurer in keyValuePair.Value) 
            {
                for (int i = 0; i < measurer.GetFont().Count; i++)
                {
                    foreach (TextSegment3 box in measurer.GetFont().GetSegments(i))
                    {
                        // List.Contains uses equality, so a segment shared by several measurers or
                        // buckets is added once, at its first position, at a cost linear in the
                        // list size per check.
                        if (!list.Contains(box))
                        {
                            list.Add(box);
                        }
                    }
                }
            } 
        }
        return list;
    }
}
