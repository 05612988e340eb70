/*
 * Holds data only: each field has a getter and a setter, and each setter replaces the stored
 * reference instead of merging contents. Most setters share the overloaded name SetEntries and
 * differ only in list type.
 */
using System.Collections;
using System.Collections.Generic;

internal sealed class Element
{
    private Bounds settings;
    private DimensionPair options;
    /// <summary>
    /// This field has no initializer, so GetIds returns null until the List&lt;int&gt; overload of
    /// SetEntries runs.
    /// </summary>
    private List<int> ids;
    /// <summary>
    /// The other collections start empty, so their getters return usable instances before any
    /// setter is called.
    /// </summary>
    private Hashtable lookup = new Hashtable();
    private List<LineStyle> pages = new List<LineStyle>();
    private List<ChartOptions> sessions = new List<ChartOptions>();
    private List<LayoutBox2> entries = new List<LayoutBox2>();
    private List<RecordListHolder> records = new List<RecordListHolder>();
    private List<GuidBlob> tokens = new List<GuidBlob>();
    public Element()
    {
    }

    public Bounds GetSettings()
    {
        return settings;
    }

    public void SetSettings(Bounds e)
    {
        settings = e;
    }

    /// <summary>
    /// This returns the live table, so changes a caller makes to it show up in this object.
    /// </summary>
    public Hashtable GetLookup()
    {
        return lookup;
    }

    public void SetLookup(Hashtable e)
    {
        lookup = e;
    }

    public List<LineStyle> GetPages()
    {
        return pages;
    }

    /// <summary>
    /// The argument type chooses the overload: passing a List&lt;LineStyle&gt; replaces the list
    /// that GetPages returns.
    /// </summary>
    public void SetEntries(List<LineStyle> e)
    {
        pages = e;
    }

    public List<ChartOptions> GetSessions()
    {
        return sessions;
    }

    public void SetEntries(List<ChartOptions> e)
    {
        sessions = e;
    }

    public List<LayoutBox2> GetEntries()
    {
        return entries;
    }

    public void SetEntries(List<LayoutBox2> e)
    {
        entries = e;
    }

    public List<RecordListHolder> GetRecords()
    {
        return records;
    }

    public void SetEntries(List<RecordListHolder> e)
    {
        records = e;
    }

    public List<GuidBlob> GetTokens()
    {
        return tokens;
    }

    public void SetEntries(List<GuidBlob> e)
    {
        tokens = e;
    }

    public DimensionPair GetOptions()
    {
        return options;
    }

    public void SetOptions(DimensionPair e)
    {
        options = e;
    }

    public List<int> GetIds()
    {
        return ids;
    }

    public void SetEntries(List<int> e)
    {
        ids = e;
    }

}
