using System;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// Hands out page layouts from its items until the repeat limit is reached, counting each request.
/// </summary>
internal sealed class RepeatNode : TreeNodeBase, IFilterSettings
{
    private Value2 maxRepeats;
    private int repeatCount;
    private List<PageLayoutContext> items;
    private bool hasFirstMarker;
    private bool hasSecondMarker;
    /// <summary>
    /// Sentinel returned by GetMaxRepeats for no limit; IsUnlimited compares against it.
    /// </summary>
    private static int unlimited = -1;

    public override void ReadIdentity(ParseContext context)
    {
        maxRepeats = (Value2)context.alau(PropertyId.PR_MAXIMUM_REPEATS);
    }

    internal override void RegisterIdentity()
    {
        items = new List<PageLayoutContext>();
        ((ResourceResolver5)ServiceLocator).AddCandidate(this);
    }

    internal override void Validate()
    {
        if (firstChild == null)
        {
            ajww(StringDecoder2.GetString(1579542868));
        }
    }

    internal override void ProcessAttribute(IViewportInfo viewport, string name, string value)
    {
        if (StringDecoder2.GetString(1580666737).Equals(name) && !value.Equals(StringDecoder2.GetString(1580716633)))
        {
            ajwv(viewport, name, value);
        }
    }

    /// <summary>
    /// Negative limits are raised to 0, so such a node yields no layouts at all.
    /// </summary>
    public int GetMaxRepeats()
    {
        if (maxRepeats.__n89fb19598f301a1da5586b5c() == 89)
        {
            return unlimited;
        }

        int count = maxRepeats.__n1b5b28726e7004ba7e36b5cc().__nfdddb520be426e978c75bfbd();

        if (count < 0)
        {
            count = 0;
        }

        return count;
    }

    /// <summary>
    /// The count rises even when no item matches, so a request with no layout still uses up one
    /// repeat.
    /// </summary>
    public GlyphTable2 __n70c8fd4be7ecf54820c0ecae(bool first, bool last, bool blank, bool odd)
    {
        // Checked before the increment, so at most GetMaxRepeats layouts are handed out between
        // resets.
        if (!IsUnlimited() && repeatCount >= GetMaxRepeats())
        {
            return null;
        }

        repeatCount++;

        // Items are checked in insertion order and the first match wins.
        foreach (PageLayoutContext item in items)
        {
            if (item.ShouldEmit(first, last, blank, odd))
            {
                return item.GetLayout();
            }
        }
        return null;

    }

    public void AddItem(PageLayoutContext item)
    {
        items.Add(item);

        if (item.GetPagePosition() == (byte)72)
        {
            hasFirstMarker = true;
        }

        if (item.GetPagePosition() == (byte)186)
        {
            hasSecondMarker = true;
        }
    }

    public void ResetRepeats()
    {
        repeatCount = 0;
    }

    /// <summary>
    /// Undoes one counted repeat; returns false without change when nothing is counted, so the
    /// count never drops below zero.
    /// </summary>
    public bool __nd0422416408a0c4e595dec6a()
    {
        if (repeatCount == 0)
        {
            return false;
        }
        repeatCount--;
        return true;
    }

    public bool HasFirstMarker()
    {
        return hasFirstMarker;
    }

    public bool HasSecondMarker()
    {
        return hasSecondMarker;
    }

    public override string __n3fabb84777053298af0acb1f()
    {
        return StringDecoder2.GetString(1580716967);
    }

    public override int NodeKind()
    {
        return 0x3e;
    }

    public void Apply(ResourceRegistry3 registry)
    {
        foreach (PageLayoutContext item in items)
        {
            item.BindLayout(registry);
        }
    }

    /// <summary>
    /// Returns true when no item qualifies for the two tested page conditions, or when any
    /// qualifying item has no layout or a matching prefix.
    /// </summary>
    public bool CheckAlternatives(Dictionary<string, TreeNodeBase> rules)
    {
        bool result = true;
        List<PageLayoutContext> candidates = new List<PageLayoutContext>();

        foreach (PageLayoutContext item in items)
        {
            if (item.ShouldEmit(true, false, false, false) || item.ShouldEmit(false, false, false, false))
            {
                candidates.Add(item);
            }
        }

        if (candidates.Count == 0)
        {
            return true;
        }

        result = false;

        foreach (PageLayoutContext item in candidates)
        {
            GlyphTable2 layout = item.GetLayout();

            if (layout == null)
            {
                result = true;
                continue;
            }

            foreach (TreeNodeBase rule in rules.Values)
            {
                // Every rule that is not a ScriptElement is cast to NamespaceRule, so other kinds
                // would throw here.
                if (!(rule is ScriptElement))
                {
                    result |= layout.FindEntry(58).dayj().Equals(((NamespaceRule)rule).GetNamespacePrefix());
                }
            }
        }

        return result;
    }

    public bool IsUnlimited()
    {
        return GetMaxRepeats() == unlimited;
    }

    public bool AllowsEmpty()
    {
        return false;
    }
}
