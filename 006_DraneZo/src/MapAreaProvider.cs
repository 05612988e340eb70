/*
 * Finds elements in a document context whose class list contains one of five fixed class names.
 * For each such match, it records an ElementBinding that points to this provider and the element.
 * GetItems builds one selector from the dictionary keys, queries the context with it, and then
 * checks each element's classes against the same keys.
 */
using System;
using System.Collections.Generic;
using System.Linq;

internal sealed class MapAreaProvider : NamedProvider, tg
{
    public MapAreaProvider()
        : base(StringTable5.Lookup(-845018342), StringTable5.Lookup(-845018322))
    {
        this.gqsr(StringTable5.Lookup(-845018312));
    }

    internal override System.Collections.Generic.IList<ElementBinding> GetItems(Context4 context)
    {
        System.Collections.Generic.List<ElementBinding> list = new System.Collections.Generic.List<ElementBinding>();
        // Dictionary.Add throws if two lookups return the same key; only the keys are checked
        // below.
        System.Collections.Generic.Dictionary<string, string> dictionary = new System.Collections.Generic.Dictionary<string, string>();
        dictionary.Add(StringTable5.Lookup(-845018118), StringTable5.Lookup(-845018232));
        dictionary.Add(StringTable5.Lookup(-845018216), StringTable5.Lookup(-845018200));
        dictionary.Add(StringTable5.Lookup(-845018182), StringTable5.Lookup(-845015988));
        dictionary.Add(StringTable5.Lookup(-845015973), StringTable5.Lookup(-844761484));
        dictionary.Add(StringTable5.Lookup(-845015959), StringTable5.Lookup(-845015944));

        string separator = StringTable5.Lookup(-844758424);
        Dictionary<string, string>.KeyCollection keyCollection = dictionary.Keys;
        var selectFunc = new Func<string, string>(key => string.Format(StringTable5.Lookup(-845018346), key));
        // Each key is formatted with the same pattern and the results are joined with the
        // separator, so the query covers all five names in one call.
        string selector = string.Join(separator, keyCollection.Select(selectFunc).ToArray<string>());

        var elements = context
            .__n09ebcd1c293224793a4ebbe0(selector)
            .Select<Node3, HtmlElement>(new Func<Node3, HtmlElement>(z => (HtmlElement)z));

        foreach (HtmlElement element in elements)
        {
            pzm classes = AttributeAccessor.cueb(element);
            if (classes.edpc())
            {
                int idKeysIterator = 0;
                // One element whose classes match several keys gets one fgrj call and one binding
                // per matching class, so the list can contain an element more than once.
                for (int j = classes.edpb(); idKeysIterator < j; idKeysIterator++)
                {
                    string str = classes.edpd(idKeysIterator).amts().cacc();
                    if (dictionary.ContainsKey(str))
                    {
                        element.fgrj(str);
                        ElementBinding lastNTerms = new ElementBinding(this, gqss(), new ObjectKindWrapper(element));
                        list.Add(lastNTerms);
                    }
                }
            }
        }

        return list;
    }
}
