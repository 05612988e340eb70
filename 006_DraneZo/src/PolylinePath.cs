/*
 * Stores a path as an ordered list of segments, with its endpoints taken from the first segment's
 * start and the last segment's end. The path counts as closed when both coordinates of these two
 * points match exactly, and AddClosingSegment appends a point-pair segment back to the start when
 * it does not. Clone copies each segment's payload into a new path that gets a newly created
 * model.
 */
#pragma warning disable CS8981
#pragma warning disable CS0169
#pragma warning disable CS0414
#pragma warning disable CS0649
#pragma warning disable CS1591

using System.Collections.Generic;

internal sealed class PolylinePath : PathBase
{
    private List<ColorPalette3> segments = new List<ColorPalette3>();

    public bool IsClosed()
    {
        if (segments.Count < 1)
        {
            return false;
        }
        float[] array = GetFirstPoint();
        float[] array2 = GetLastPoint();
        if (array == null || array2 == null || !(array2[0] == array[0]) || !(array2[1] == array[1]))
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Both endpoint getters index the list directly and throw when it is empty; IsClosed and
    /// AddClosingSegment check the count before calling them.
    /// </summary>
    public float[] GetFirstPoint()
    {
        return segments[0].StartPoints();
    }

    public float[] GetLastPoint()
    {
        return segments[segments.Count - 1].EndPoints();
    }

    public override object Clone()
    {
        PolylinePath path = new PolylinePath();
        foreach (ColorPalette3 segment in segments)
        {
            path.GetSegments().Add((ColorPalette3)segment.GetPayload());
        }
        path.SetModel((DataModel)ModelFactory.Create());
        return path;
    }

    public IList<ColorPalette3> GetSegments()
    {
        return segments;
    }

    /// <summary>
    /// Copies the items into a new list, so later changes to the list passed in do not affect this
    /// path.
    /// </summary>
    public void SetSegments(IList<ColorPalette3> items)
    {
        segments = new List<ColorPalette3>();
        foreach (ColorPalette3 item in items)
        {
            segments.Add(item);
        }
    }

    public void AddClosingSegment()
    {
        if (!IsClosed() && segments.Count > 0)
        {
            float[] array = GetFirstPoint();
            float[] array2 = GetLastPoint();
            if (array != null && array2 != null)
            {
                // The closing segment runs from the last point to the first: for a path from (0,0)
                // that ends at (5,5), values is {5, 5, 0, 0}.
                float[] values = new float[4] { array2[0], array2[1], array[0], array[1] };
                PointPairPath item = new PointPairPath(values);
                segments.Add(item);
            }
        }
    }
}
