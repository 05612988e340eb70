/*
 * Reports elements that carry the same attribute name more than once. GetItems queries nodes from
 * the context, groups each element's attributes by name and keeps only groups with two or more
 * members. For every element with such a group, it adds an ElementBinding that points back to this
 * provider.
 */
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Reports the elements whose attributes repeat the same name.
/// </summary>
internal sealed class DuplicateAttributeCheck : NamedProvider, IItemProvider
{
    public DuplicateAttributeCheck() : base(StringTable5.Lookup(-845017385), StringTable5.Lookup(-845017379))
    {
        gqsr(StringTable5.Lookup(-845017355));
    }

    internal override IList<ElementBinding> GetItems(Context4 context)
    {
        var detectedFonts = new List<ElementBinding>();
        NodeListBase frames = context.__n09ebcd1c293224793a4ebbe0(StringTable5.Lookup(-844755688));

        // Every node is cast to Element6 and its attributes are copied into a new list before
        // grouping. Each frame is paired with its repeated-name groups, and a pair is kept only
        // when dfqr yields any item.
        var textSpecifics = from frame in (IEnumerable<Node3>)frames
                            select new mtu<Node3, IEnumerable<IGrouping<string, AttributeNode2>>>(frame, from sv in new List<AttributeNode2>(((Element6)frame).Attributes)
                                                                                                          group sv by sv.Name into font
                                                                                                          where 1 < Enumerable.Count(font)
                                                                                                          select font) into attribs
                            where Enumerable.Any(attribs.dfqr())
                            select attribs;

        // The query is deferred, so Any and the foreach below each run it.
        if (Enumerable.Any(textSpecifics))
        {
            foreach (var font in Enumerable.Select(Enumerable.Select(textSpecifics, fj => (HtmlElement)fj.dfqq()), d => new ObjectKindWrapper(d)))
            {
                detectedFonts.Add(new ElementBinding((NamedProvider)this, gqss(), font));
            }
        }
        // An empty list comes back when no element repeats a name.
        return detectedFonts;
    }
}
