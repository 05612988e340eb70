/// <summary>
/// List whose ApplyLinks binds names into a document. For each item whose czar().dssb key is not
/// null, it takes the name from document.gzic and passes it through gzhn with every key listed by
/// czaq().dssc. Items whose key is null are skipped.
/// </summary>
internal sealed class LinkedItemList : System.Collections.Generic.List<mjr>
{
    public void ApplyLinks(DocumentHandle document)
    {
        IValueCell<mjr> items = new ListIterator<mjr>(this);
        while (items.HasValue())
        {
            mjr item = items.GetValue();
            CacheKey3 key = item.czar().dssb(document);
            if (key != null)
            {
                string name = document.gzic(key);
                System.Collections.Generic.List<CacheKey3> list = item.czaq().dssc();
                IValueCell<CacheKey3> linkedKeys = new ListIterator<CacheKey3>(list);
                while (linkedKeys.HasValue())
                {
                    CacheKey3 linkedKey = linkedKeys.GetValue();
                    document.gzhn(name, linkedKey);
                }
            }
        }
    }
}
