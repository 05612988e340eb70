using System;
using System.Collections.Generic;

/// <summary>
/// Rewrites named link targets into page indexes.
/// </summary>
internal sealed class AnchorResolver : NodeVisitor8
{
    private readonly List<SizedItem> pages;

    private readonly List<LabelCodePair> entries;

    public AnchorResolver(List<SizedItem> pages, List<LabelCodePair> entries)
    {
        this.pages = pages;
        this.entries = entries;
    }

    public override void EnterRwd(StyledElement3 element)
    {
        if (element.GetFill() == null ||
            string.IsNullOrEmpty(element.GetFill().GetDestinationName()))
        {
            return;
        }

        // The name is split at '#' into a label part and an optional element name. A name made
        // only of '#' yields no parts and is left unchanged.
        var array = element.GetFill().GetDestinationName().Split(new char[1] { '#' },
            StringSplitOptions.RemoveEmptyEntries);

        if (array.Length < 1)
        {
            return;
        }

        var text = array[0];
        // With more than two parts the element name is ignored.
        var text2 = array.Length == 2 ? array[1] : string.Empty;
        int? num = null;
        for (var i = 0; i < entries.Count; i++)
        {
            // The label match is a case-insensitive substring search, and the code must name an
            // existing page.
            if (entries[i].GetLabel()
                    .IndexOf(text, StringComparison.InvariantCultureIgnoreCase) != -1 &&
                pages.Count - 1 >= entries[i].GetCode())
            {
                if (string.IsNullOrEmpty(text2))
                {
                    num = entries[i].GetCode();
                    break;
                }

                // With an element name, the entry only matches if that page contains a node of
                // that name.
                if (FindByName(text2, pages[entries[i].GetCode()]) != null)
                {
                    num = entries[i].GetCode();
                    break;
                }
            }
        }

        // With no matching entry, the original fill stays.
        if (!num.HasValue)
        {
            return;
        }

        element.SetFill(new ElementKey(element.GetFill()
            .GetBounds(), num.Value));
    }

    /// <summary>
    /// Depth-first case-insensitive search by name; the first match in child order wins.
    /// </summary>
    private Node5 FindByName(string name, Node5 node)
    {
        if (node.GetName().Equals(name, StringComparison.InvariantCultureIgnoreCase)) { return node; }

        var composite = node as CompositeNode4;
        if (composite == null)
        {
            return null;
        }

        Node5 val = null;
        for (var i = 0; i < composite.GetChildCount(); i++)
        {
            val = FindByName(name, composite[i]);
            if (val != null)
            {
                break;
            }
        }

        return val;
    }
}
