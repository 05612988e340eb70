using System.Collections.Generic;

internal abstract class ItemCollectionBase : ColorStyle2, IRecordSink, IItemList, IItemList2
{
    internal abstract DocumentRenderer2 CreateHandle();

    private List<IResultSource> _sources = new List<IResultSource>();
    private List<IResultSource> _items = new List<IResultSource>();

    internal ItemCollectionBase()
    {
    }

    public List<IResultSource> GetSources()
    {
        List<IResultSource> a = _sources;
        return a;
    }

    public void AddSource(IResultSource source)
    {
        _sources.Add(source);
    }

    public List<IResultSource> GetItems()
    {
        List<IResultSource> a = _items;
        return a;
    }

    public void AddItem(IResultSource item)
    {
        _items.Add(item);
    }

    public virtual string Describe()
    {
        return StringDecoder2.GetString(1579584395);
    }
}
