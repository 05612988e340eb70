/// <summary>
/// Groups TextElement2 items into one ItemList8 per double key, ordered by ascending key in the
/// base SortedList, with seriesByKey holding the same lists for lookup.
/// </summary>
internal sealed class SeriesSortedList : System.Collections.Generic.SortedList<double, ItemList8>
{
    private ResourceMap<double, ItemList8> seriesByKey = new ResourceMap<double, ItemList8>();
    public SeriesSortedList()
    {
    }

    public void AddPoint(double key, TextElement2 element)
    {
        // A null result marks a new key; the list then goes into both the map and the sorted base
        // so they stay in step.
        ItemList8 series = seriesByKey[key];
        if (series == null)
        {
            series = new ItemList8();
            seriesByKey.Add(key, series);
            Add(key, series);
        }
        series.Append(element);
    }

    public new ItemList8 this[double key]
    {
        get
        {
            return seriesByKey[key];
        }
    }

    public ItemList8 GetSeriesByIndex(int index)
    {
        System.Collections.Generic.IList<ItemList8> series = Values;
        return series[index];
    }

    /// <summary>
    /// An empty collection asks for index -1 and throws, whereas GetFirstPoint returns null.
    /// </summary>
    public TextElement2 GetLastPoint()
    {
        ItemList8 series = GetSeriesByIndex(Count - 1);
        return series[series.Count - 1];
    }

    public TextElement2 GetFirstPoint()
    {
        ItemList8 series = Count > 0 ? GetSeriesByIndex(0) : null;
        if (series != null)
        {
            if (series.Count > 0)
            {
                return series[0];
            }
        }
        return null;
    }
}
