/// <summary>
/// Sets up a ContentProvider with fixed table strings, including five that dzze stores. When asked
/// for bindings, it joins the strings read back through dzzd into one query against the document.
/// Each matched element whose first child element is not a TextNode2 becomes a ParameterBinding
/// tied to this provider.
/// </summary>
internal sealed class ContentProviderImpl : ContentProvider, IContentSource
{
    public ContentProviderImpl() : base(StringTable2.ezih(936871067), StringTable2.ezih(936871057))
    {
        this.buzg(StringTable2.ezih(936871096));
        this.dzze(new string[5]
        {
            StringTable2.ezih(936870923),
            StringTable2.ezih(936641620),
            StringTable2.ezih(936692293),
            StringTable2.ezih(936703178),
            StringTable2.ezih(936702783)
        });
    }

    internal override System.Collections.Generic.IList<ParameterBinding> __n13b69c48a7ae5822c04512d0(ContentDocument document)
    {
        System.Collections.Generic.List<ParameterBinding> list = new System.Collections.Generic.List<ParameterBinding>();
        // The stored strings are joined with a fixed separator, so the document receives one
        // combined query rather than five separate ones.
        ElementCollection2 source = document.__ne28ccbd0a39e4c6596c8df83(string.Join(StringTable2.ezih(936670917), this.dzzd()));
        using (System.Collections.Generic.IEnumerator<HtmlElementBase> enumerator = System.Linq.Enumerable.Select(source, (ContentItem item) => (HtmlElementBase)(object)item).GetEnumerator())
        {
            while (enumerator.MoveNext())
            {
                HtmlElementBase current = enumerator.Current;
                // An element with no first child element counts as a match straight away.
                bool flag = current.FirstElementChild == null;
                if (!flag)
                {
                    // An element whose first child element is a TextNode2 is skipped. Any other
                    // kind of first child keeps it.
                    flag = !(current.FirstElementChild is TextNode2);
                }
                if (flag)
                {
                    // Each binding wraps its own element in a new ContentContext2, so the list
                    // holds one binding per kept element in match order.
                    list.Add(new ParameterBinding(this, this.buzh(), new ContentContext2(current)));
                }
            }
        }
        return list;
    }
}
