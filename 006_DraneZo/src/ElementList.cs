/*
 * A node list that absorbs following mergeable lists until it is sealed. Seal appends a
 * negative-span spacer once and blocks further merges. TryMerge first calls
 * CollapseTrailingEntries to rebuild the tail when an element with nonzero weight would be
 * followed by a non-compound element, then appends the other list's nodes.
 */
using System.Collections.Generic;

internal class ElementList : NodeList
{
    private bool isSealed;

    public override bool CanMerge()
    {
        return true;
    }
    
    public override bool IsCompatibleWith(NodeList other)
    {
        if (!other.CanMerge())
        {
            return false;
        }

        return !isSealed;
    }
    
    public override bool TryMerge(NodeList other)
    {
        if (!IsCompatibleWith(other))
        {
            return false;
        }

        ItemBase last = GetLastNode();
        ItemBase first = other.GetNodeAt(0);
        if (first.IsKindElement())
        {
            if (!((ElementKind)first)
                .IsCompound() && last.IsKindElement() && ((ElementKind)
               last)
                  .GetWeight() != 0)
            {
                CollapseTrailingEntries();
            }
        }

        base.AddRange(other);
        return true;
    }
    
    /// <summary>
    /// strict and context are not consulted, so the result is that of TryMerge.
    /// </summary>
    public override bool TryMergeWith(NodeList other, 
        bool strict, 
        ElementContext context)
    {
        return TryMerge(other);
    }
    
    public override NodeList Seal()
    {
        if (!isSealed)
        {
            base.Add(new SpacerEntry(0, -ElementKind.DefaultSpan, false, 
            (NodeStyle)null, false));
            isSealed = true;
        }

        return this;
    }
    
    public void CollapseTrailingEntries()
    {
        RootItem last = (RootItem)GetLastNode();
        if (last.IsCompound())
        {
            // A compound tail is collapsed only when the last four nodes run element, connector,
            // spacer, compound item; otherwise the list is left unchanged.
            if (base.Count < 4 || !GetNodeAt(base.Count - 2)
                .IsSpacer() || !GetNodeAt(
               base.Count - 3).IsConnector() || !GetNodeAt(base.Count - 4)
                  .IsKindElement())
            {
                return;
            }
        }

        PopLast();
        List<ChildElement> entries = new List<ChildElement>();
        if (!last.IsCompound())
        {
            entries.Add(last);
        }
        else
        {
            entries.Add(last);
            // Each popped node is inserted at the front, so the group reaches Rebuild in its
            // original list order.
            entries.Insert(0, (ConnectorEntry)PopLast());
            entries.Insert(0, (SpacerEntry)PopLast());
            entries.Insert(0, (RootItem)PopLast());
        }

        base.AddRange(((EntryRebuilder)last.GetOwner()).Rebuild(entries));
        // A tracked original passes its anchor and offset to the rebuilt last node, which must
        // itself be a TrackedItem.
        TrackedItem tracked = last as TrackedItem;
        if (tracked != null)
        {
            if (tracked.HasTracking())
            {
                TrackedItem current = (TrackedItem)GetLastNode();
                current.SetAnchor(tracked.GetAnchor());
                current.SetOffset(tracked.GetOffset());
            }
        }
    }
}
