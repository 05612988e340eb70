/*
 * Finds document elements to convert and wraps each in an ElementBinding tagged with a looked-up
 * kind. GetItems runs three tag queries on the root. Matches of the first tag are kept unless
 * IsInIgnoredContext accepts their parent chain. Matches of the second are kept when any child has
 * a name other than one fixed tag, and matches of the third when any child passes IsConvertible.
 * The unconvertedTags list drives both the ignore check and IsConvertible.
 */
using System.Collections.Generic;
using System.Linq;

internal sealed class DocumentItemProvider : NamedProvider, IItemProvider
{
    /// <summary>
    /// Compared against the raw NodeName in IsInIgnoredContext, but against the lowercased name in
    /// IsConvertible.
    /// </summary>
    private readonly string[] unconvertedTags = new[]
    {
        StringTable5.Lookup(-845020072),
        StringTable5.Lookup(-845020092),
        StringTable5.Lookup(-845020049),
        StringTable5.Lookup(-845020043),
        StringTable5.Lookup(-845020040)
    };

    public DocumentItemProvider()
        : base(StringTable5.Lookup(-845020151), StringTable5.Lookup(-844727427))
    {
        gqsr(StringTable5.Lookup(-845020129));
        // The first and last aliases use the same table keys as the child-name check and the third
        // tag query in GetItems.
        SetAliases(new[]
        {
            StringTable5.Lookup(-844686993),
            StringTable5.Lookup(-845019960),
            StringTable5.Lookup(-845019937),
            StringTable5.Lookup(-844760164),
            StringTable5.Lookup(-844760171),
            StringTable5.Lookup(-844760178)
        });
    }

    internal override IList<ElementBinding> GetItems(Context4 root)
    {
        var elementNoteList = new List<ElementBinding>();
        // Bindings from this first query use the same kind key that was passed to the base
        // constructor.
        foreach (Element6 node in from Element6 node in root.__n09ebcd1c293224793a4ebbe0(StringTable5.Lookup(-845019930)) where !IsInIgnoredContext(node) select node)
        {
            elementNoteList.Add(new ElementBinding(this, StringTable5.Lookup(-844727427), new ObjectKindWrapper((HtmlElement)node)));
        }
        foreach (var element in root.__n09ebcd1c293224793a4ebbe0(StringTable5.Lookup(-845019915)).Select(node => node as HtmlElement))
        {
            // Any is false for an element without children, so empty elements of this tag are
            // never bound. Child names are lowercased before the comparison.
            if (element.Children.Any(node1 => !node1.NodeName.ToLower().Equals(StringTable5.Lookup(-844686993))))
                elementNoteList.Add(new ElementBinding(this, StringTable5.Lookup(-845019912), new ObjectKindWrapper(element)));
        }
        foreach (var element in root.__n09ebcd1c293224793a4ebbe0(StringTable5.Lookup(-844760178)).Select(node => node as HtmlElement))
        {
            // Bound as soon as one child's lowercased name is outside unconvertedTags; elements
            // holding only unconverted children are skipped.
            if (element.Children.Any(IsConvertible))
                elementNoteList.Add(new ElementBinding(this, StringTable5.Lookup(-845020022), new ObjectKindWrapper(element)));
        }
        return elementNoteList;
    }

    /// <summary>
    /// Check whether checked element node is simple text wrapped to some simple element.
    /// </summary>
    public bool IsInIgnoredContext(Node3 node)
    {
        // Is root element
        if (node.ParentNode == null)
            return false;

        // Get parent node tag name and tag name of checked element.
        string parentName = node.ParentNode.NodeName;
        string name = node.NodeName;
        if (unconvertedTags.Contains(name))
        {
            // For an unconverted tag inside another unconverted tag inside this looked-up parent,
            // the recursion climbs one level per call and returns true at that parent. A chain
            // that reaches any other parent ends with false.
            if (parentName == StringTable5.Lookup(-845019996))
                return true;
            // If parent element is unconverted element then we should to try to check it parent.
            if (unconvertedTags.Contains(parentName))
                return IsInIgnoredContext(node.ParentElement);
        }
        else if (name == StringTable5.Lookup(-845019989))
        {
            // This second tag is ignored only directly under one of two looked-up parents.
            return parentName == StringTable5.Lookup(-845019982) || parentName == StringTable5.Lookup(-845019975);
        }
        // Return false for all other cases.
        return false;
    }

    /// <summary>
    /// Check, if node is element that should be converted.
    /// </summary>
    private bool IsConvertible(Element6 node)
    {
        return !unconvertedTags.Contains(node.NodeName.ToLower());
    }

}
