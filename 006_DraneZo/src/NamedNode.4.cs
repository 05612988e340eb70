/*
 * An abstract descriptor tree node whose title is set once at construction, along with a
 * lowercased copy used for case-insensitive lookup. Subclasses supply the children, and FindByName
 * searches depth-first, checking the node itself before its children in order.
 */
using System.Collections.Generic;

[System.Runtime.InteropServices.ComVisible(true)]
[ElementKindAttribute(ApiLevel.Internal)]
internal abstract class NamedNode : IDescriptor
{
    private string lowerName;
    private string title;
    private string caption;
    private string summary;

    internal abstract IList<NamedNode> GetChildren();

    internal NamedNode(string a)
    {
        SetTitle(a);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public string GetTitle()
    {
        return title;
    }

    private void SetTitle(string a)
    {
        this.title = a;
        // The title is lowercased with the current culture's rules, and a null title throws here,
        // so every node needs one.
        lowerName = title.ToLower();
    }

    [System.Runtime.CompilerServices.SpecialName]
    public string GetCaption()
    {
        return caption;
    }

    internal void SetCaption(string a)
    {
        caption = a;
    }

    internal string GetSummary()
    {
        return summary;
    }

    internal void SetSummary(string a)
    {
        summary = a;
    }

    internal string GetLowerName()
    {
        return lowerName;
    }

    internal IDescriptor FindByName(string a)
    {
        // The query is lowercased again at every level of the recursion, so each node compares its
        // stored lowercase name against a freshly lowered copy.
        if (GetLowerName().Equals(a.ToLower()))
        {
            return this;
        }

        IDescriptor result = null;
        // The first child subtree that contains a match wins and later children are not searched.
        // Null is returned when nothing matches, and GetChildren must not return null or the
        // foreach throws.
        foreach (NamedNode g in GetChildren())
        {
            IDescriptor w = g.FindByName(a);
            if (w == null)
            {
                continue;
            }

            result = w;
            break;
        }

        return result;
    }
}
