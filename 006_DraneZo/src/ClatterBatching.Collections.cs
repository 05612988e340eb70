/*
 * Walks an object graph and redirects references. RewriteNode maps a node's channel state through
 * MapTarget, then recurses into the node's list and map. Each child whose rewritten result carries
 * a different number is written back in place. Subclasses can change the walk by overriding
 * MapTarget, HasDifferentOwner and ShouldRewriteEntry.
 */
using System.Collections.Generic;

internal class ReferenceRewriter
{
    /// <summary>
    /// Numbers of channel states already entered. The set is never cleared, so a reused rewriter
    /// will not descend into a number it saw in an earlier call.
    /// </summary>
    private readonly HashSet<int> visitedGraphics = new HashSet<int>();
    public ReferenceRewriter()
    {
    }

    protected IStreamObject RewriteNode(IStreamObject cur)
    {
        IStreamObject curr = cur;
        
        IChannelState current = cur.GetWav();   

        bool changed;

        if (current != null)
        {
            curr = MapTarget(current);
            
            // Add returns false for a number already recorded, so a revisit returns the mapped
            // node without walking its children again, which ends cycles.
            if (!visitedGraphics.Add(current.GetNumber()))
            {
                return curr;
            }
            
            changed = needsSwitch(current, curr.GetWav());
        }
        else
        {
            changed = false;
        }

        // When a switch is needed the target's children are rewritten; otherwise the original
        // node's children are.
        var listBefore = changed ? curr.GetSdl() : cur.GetSdl();

        if (listBefore != null)
        {
            rewriteList(listBefore);
        }
             
        var mapBefore = changed ? curr.GetMap() : cur.GetMap();
        
        if (mapBefore != null)
        {
            rewriteMap(mapBefore);
        }

        return curr;
    }

    /// <summary>
    /// True only when the mapped state is a different object with a different number, the original
    /// can't be found in its owner by number and generation, and the target can be found in its
    /// owner.
    /// </summary>
    private bool needsSwitch(IChannelState cur, IChannelState curr)
    {
        if (ReferenceEquals(cur, curr))
        {
            return false;
        }

        if (!HasDifferentOwner(cur, curr))
        {
            return false;
        }

        if (cur.GetOwner().Find(cur.GetNumber(), cur.Generation()) == null)
        {
            return curr.GetOwner().Find(curr.GetNumber(), curr.Generation()) != null;
        }

        return false;
    }

    /// <summary>
    /// Returns false when either side lacks a channel state; otherwise it compares the two states'
    /// numbers, so equal numbers count as the same owner.
    /// </summary>
    protected virtual bool HasDifferentOwner(IStreamObject currentDrawing, IStreamObject targetDrawing)
    {
        if (targetDrawing.GetWav() == null)
        {
            return false;
        }

        if (currentDrawing.GetWav() == null)
        {
            return false;
        }

        return targetDrawing.GetWav().GetNumber() != currentDrawing.GetWav().GetNumber();
    }

    private void rewriteList(IMutableNodeList items)
    {
        var replacements = new DefaultValueDictionary<int, IStreamObject>();

        for (int i = 0; i < items.GetCount(); i++)
        {
            IStreamObject item = items[i];
            IStreamObject rewritten = RewriteNode(item);

            if (HasDifferentOwner(rewritten, item))
            {
                replacements[i] = rewritten;
            }
        }

        // Replacements are applied after the scan, so every item is rewritten against the list as
        // it was.
        foreach (int i in replacements.Keys)
        {
            items[i] = replacements[i];
        }
    }

    protected virtual bool ShouldRewriteEntry(INamedValueMap map, string key)
    {
        // Only one case is skipped: the key equals one particular name, the map holds a second
        // particular key, and that entry's value is non-null and reads as a third particular
        // string.
        if (key != StringDecoder2.GetString(1580231945) || !map.ContainsKey(StringDecoder2.GetString(1580725613)))
        {
            return true;
        }

        INamedValue value = map[StringDecoder2.GetString(1580725613)].GetYuv();
        return value == null || value.ToString() != StringDecoder2.GetString(1580483708);
    }

    private void rewriteMap(INamedValueMap map)
    {
        var replacements = new DefaultValueDictionary<string, IStreamObject>();

        foreach (string key in map.Keys())
        {
            if (!ShouldRewriteEntry(map, key))
            {
                continue;
            }

            IStreamObject item = map[key];
            IStreamObject rewritten = RewriteNode(item);

            if (HasDifferentOwner(rewritten, item))
            {
                replacements[key] = rewritten;
            }
        }

        // Entries are written back after enumeration so the map isn't modified while its keys are
        // being iterated.
        foreach (string key in replacements.Keys)
        {
            map.AddChild(key, replacements[key]);
        }
    }

    /// <summary>
    /// Identity by default, which leaves every reference in place.
    /// </summary>
    protected virtual IChannelState MapTarget(IChannelState state)
    {
        return state;
    }
}
