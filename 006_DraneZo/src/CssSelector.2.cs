/*
 * Supplies, for a context, one binding per element selected by a query built from this provider's
 * aliases, keeping only elements whose first element child is absent or not a TextNode10.
 */
using System.Collections.Generic;

internal sealed class CssSelector : NamedProvider, IItemProvider {
    public CssSelector() : base(StringTable5.Lookup( -844763082), StringTable5.Lookup(-844763076)) {
        gqsr(StringTable5.Lookup( -844762925));
        SetAliases(new string[]{ StringTable5.Lookup(-844762970),  StringTable5.Lookup(-844730233),  StringTable5.Lookup(-844710168),  StringTable5.Lookup(-844726171),  StringTable5.Lookup(-844726190) });
    }

    internal override System.Collections.Generic.IList<ElementBinding> GetItems(Context4 a) {
        System.Collections.Generic.List<ElementBinding> b = new System.Collections.Generic.List<ElementBinding>();
        // All five aliases set in the constructor are joined with one separator into a single
        // query.
        NodeListBase f = a.__n09ebcd1c293224793a4ebbe0(string.Join(StringTable5.Lookup(-844758424 ), GetAliases()));
        // Each matched node is cast to HtmlElement; a node of another type makes the cast throw
        // InvalidCastException.
        using ( System.Collections.Generic.IEnumerator<HtmlElement>  c = System.Linq.Enumerable.Select(f, (Node3 node) => (HtmlElement)node).GetEnumerator()) {
            while (c.MoveNext()) {
                HtmlElement d = c.Current;
                bool e = d.FirstElementChild == null ;
                if (!e) {
                    e = ! (d.FirstElementChild is TextNode10) ;
                }
                if (e) {
                    b.Add(new ElementBinding((NamedProvider) this, gqss(),  new ObjectKindWrapper (d)));
                }
            }
        }
        return b;
    }
}
