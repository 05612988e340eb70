/// <summary>
/// Keeps gradient stops in insertion order. SetColor appends a new stop with the given color and
/// position instead of updating an existing one, and the indexer and GetStopAt cast the stored
/// items back.
/// </summary>
internal sealed class GradientStopCollection2 : global::System.Collections.CollectionBase, IColorStops
{
    public GradientStopCollection2()
    {
    }

    [System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    [global::System.Runtime.CompilerServices.IndexerName("Stop")]
    public IGradientStop this[int index]
    {
        get
        {
            return (IGradientStop)this.InnerList[index];
        }
    }

    public void SetColor(global::System.Drawing.Color color, float position)
    {
        GradientStop stop = new GradientStop();
        stop.SetColor(color);
        stop.SetPosition(position);
        this.InnerList.Add(stop);
    }

    internal GradientStop GetStopAt(int index)
    {
        return (GradientStop)this.InnerList[index];
    }

    internal bool Matches(GradientStopCollection2 other)
    {
        // Two collections match only when their counts are equal and each stop matches the stop at
        // the same index. The same stops in another order don't match, and two empty collections
        // do.
        int count = this.Count;
        int num = other.Count;
        bool flag = count != num;
        bool result;
        if (flag)
        {
            result = false;
        }
        else
        {
            for (int i = 0; i < this.InnerList.Count; i++)
            {
                bool flag2 = !this.GetStopAt(i).Matches(other.GetStopAt(i));
                if (flag2)
                {
                    result = false;
                    return result;
                }
            }
            result = true;
        }
        return result;
    }
}
