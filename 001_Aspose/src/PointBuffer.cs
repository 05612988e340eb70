/*
 * Keeps a flat list of x,y coordinates in a Hashtable keyed by index, with x at even keys and y at
 * odd keys. A point equal to the last one added is dropped, and ToArray copies the values in order
 * into a BoundsGeometry.
 */
using System.Collections;

internal sealed class PointBuffer
{
    private readonly Hashtable points = new Hashtable();
    private int count;

    public PointBuffer()
    {
    }

    /// <summary>
    /// True once two points, that is four values, are stored.
    /// </summary>
    public bool IsFull()
    {
        return points.Count >= 4;
    }

    public bool IsEmpty()
    {
        return count == 0;
    }

    public float GetPreviousX()
    {
        return (float)points[count - 2];
    }

    public float GetPreviousY()
    {
        return (float)points[count - 1];
    }

    public void Reset()
    {
        points.Clear();
        count = 0;
    }

    public bool TryAdd(float x, float y)
    {
        if (count == 0 || (float)points[count - 2] != x || (float)points[count - 1] != y)
        {
            points.Add(count++, x);points.Add(count++, y);
            return true;
        }
        return false;
    }

    public BoundsGeometry ToArray()
    {
		var arr = new float[count];
        for (var i = 0; i < count; i++)
            arr[i] = (float)(this.points[i]);
        return new BoundsGeometry(arr);
    }
}
