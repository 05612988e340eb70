/*
 * Config section carrying four boolean flags on top of the base section's entries and settings.
 * The flags travel through serialization, equality, hashing and every copy path, so a new flag
 * must be added to each of them. CloneGraph copies the entry graph. It defers entries whose
 * targets are already being cloned and wires them up once all clones exist.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

[Serializable]
internal sealed partial class FlaggedNode : ConfigSection
{
    private bool isActive;

    private bool isLocked;

    private bool isHidden;

    private bool isSealed;

    public FlaggedNode(SerializationInfo info, StreamingContext context)
        : base(info, context)
    {
        // Reads the four flags under the same string-table keys that GetObjectData writes, so the
        // two lists must stay in step.
        isActive = (bool)info.GetValue(StringTable5.Lookup(-845030738), typeof(bool));
        isLocked = (bool)info.GetValue(StringTable5.Lookup(-845030722), typeof(bool));
        isHidden = (bool)info.GetValue(StringTable5.Lookup(-845030578), typeof(bool));
        isSealed = (bool)info.GetValue(StringTable5.Lookup(-845030556), typeof(bool));
    }

    public bool GetIsActive()
    {
        return isActive;
    }

    public void SetIsActive(bool value)
    {
        isActive = value;
    }

    public bool GetIsLocked()
    {
        return isLocked;
    }

    public void SetIsLocked(bool value)
    {
        isLocked = value;
    }

    public bool GetIsHidden()
    {
        return isHidden;
    }

    public void SetIsHidden(bool value)
    {
        isHidden = value;
    }

    public bool GetIsSealed()
    {
        return isSealed;
    }

    public void SetIsSealed(bool value)
    {
        isSealed = value;
    }

    [SpecialName]
    public override string TypeName()
    {
        return StringTable5.Lookup(-845030540);
    }

    public override bool Equals(object obj)
    {
        if (obj == null)
        {
            return false;
        }
        if ((object)this == obj)
        {
            return true;
        }
        // An exact type match is required, so an instance of any other type never equals a
        // FlaggedNode.
        if (obj.GetType() != GetType())
        {
            return false;
        }
        FlaggedNode other = obj as FlaggedNode;
        if (base.Equals(other) && other.isActive == isActive && other.isHidden == isHidden && other.isSealed == isSealed && other.isLocked == isLocked)
        {
            return true;
        }
        return false;
    }

    public override int GetHashCode()
    {
        // Sums the base hash and the flag hashes; nodes equal by Equals agree on the base and on
        // all four flags, so they get equal hashes.
        return base.GetHashCode() + isActive.GetHashCode() + isLocked.GetHashCode() + isHidden.GetHashCode() + isSealed.GetHashCode();
    }

    public override object Clone()
    {
        // The copy shares the same Entries instance, unlike DeepCopy, which builds from
        // CopyEntries().
        FlaggedNode copy = new FlaggedNode(Entries, Settings);
        copy.isActive = isActive;
        copy.isLocked = isLocked;
        copy.isHidden = isHidden;
        copy.isSealed = isSealed;
        return copy;
    }

    public override DocumentItem DeepCopy()
    {
        FlaggedNode copy = new FlaggedNode(CopyEntries(), Settings);
        copy.isActive = isActive;
        copy.isLocked = isLocked;
        copy.isHidden = isHidden;
        copy.isSealed = isSealed;
        return copy;
    }

    public override AttributeBase CreateLayout(bool deep)
    {
        // The deep argument is not used; this always starts a full graph clone with fresh pending
        // and hashtable maps and resolves pending links at the end.
        return CloneGraph(new OrderedMap<int, Dictionary<int, List<DocumentItem>>>(), new Dictionary<int, DocumentItem>(), true, true);
    }

    /// <summary>
    /// pending maps a node's hash code to, per owner hash code, the entry keys of that owner
    /// waiting for that node's clone; hashtable maps hash codes to finished clones. Nodes are
    /// identified only by GetHashCode, so nodes with equal hashes share slots.
    /// </summary>
    public override AttributeBase CloneGraph(OrderedMap<int, Dictionary<int, List<DocumentItem>>> pending, Dictionary<int, DocumentItem> hashtable, bool deep = true, bool resolvePending = true)
    {
        OrderedMap<DocumentItem, DocumentItem> items = new OrderedMap<DocumentItem, DocumentItem>();
        // Registering this node before visiting its entries lets a child that points back to it be
        // deferred instead of recursing again.
        if (!pending.ContainsKey(GetHashCode()))
        {
            pending[GetHashCode()] = new Dictionary<int, List<DocumentItem>>();
        }
        foreach (DocumentItem key in Entries.GetKeys())
        {
            DocumentItem value = Entries[key];
            if (value is ILayoutBuilder2)
            {
                // Dirty builders go into the copy as the same object and are not cloned.
                if (((ILayoutBuilder2)value).IsDirty())
                {
                    items[key] = value;
                }
                else if (pending.ContainsKey(value.GetHashCode()))
                {
                    // A builder already registered in pending is being cloned further up, so the
                    // key is recorded under that builder's hash and this owner's hash for later
                    // merging.
                    if (!pending[value.GetHashCode()].ContainsKey(GetHashCode()))
                    {
                        pending[value.GetHashCode()][GetHashCode()] = new List<DocumentItem>();
                    }
                    pending[value.GetHashCode()][GetHashCode()].Add(key);
                }
                else
                {
                    // Nested clones pass resolvePending false, so only the outermost call performs
                    // the merging.
                    items[key] = ((ILayoutBuilder2)value).CloneGraph(pending, hashtable, true, false);
                }
                continue;
            }
            // Other values are copied with Clone, and null values stay null.
            items[key] = ((Entries[key] != null) ? ((DocumentItem)Entries[key].Clone()) : null);
        }
        FlaggedNode copy = new FlaggedNode(items, Settings);
        copy.SetLabel(Label);
        copy.Parent = Parent;
        copy.isActive = isActive;
        copy.isLocked = isLocked;
        copy.isHidden = isHidden;
        copy.isSealed = isSealed;
        // The copy is registered before resolution so it can serve as owner or target in the
        // merges below.
        hashtable[GetHashCode()] = copy;
        if (resolvePending)
        {
            foreach (int key2 in pending.GetKeys())
            {
                Dictionary<int, List<DocumentItem>> dictionary = pending[key2];
                IEnumerator<int> enumerator3 = dictionary.Keys.GetEnumerator();
                while (enumerator3.MoveNext())
                {
                    int key3 = enumerator3.Current;
                    IEnumerator<DocumentItem> enumerator4 = dictionary[key3].GetEnumerator();
                    while (enumerator4.MoveNext())
                    {
                        // For each deferred key, the owner's clone merges that key with the
                        // target's clone; for example, a child entry pointing back to this node
                        // gets linked to this copy.
                        DocumentItem current = enumerator4.Current;
                        ((ILayoutBuilder2)hashtable[key3]).MergeNodes(current, hashtable[key2]);
                    }
                }
            }
        }
        return copy;
    }

    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        base.GetObjectData(info, context);
        // These keys must match those read by the deserialization constructor.
        info.AddValue(StringTable5.Lookup(-845030738), isActive, typeof(bool));
        info.AddValue(StringTable5.Lookup(-845030722), isLocked, typeof(bool));
        info.AddValue(StringTable5.Lookup(-845030578), isHidden, typeof(bool));
        info.AddValue(StringTable5.Lookup(-845030556), isSealed, typeof(bool));
    }

    public override string ToDisplayString()
    {
        return ToString();
    }

    public override string ToString()
    {
        // Includes isActive, isLocked and isHidden but not isSealed.
        return base.ToString() + StringTable5.Lookup(-845030642) + isActive.ToString() + StringTable5.Lookup(-845030629) + isLocked.ToString() + StringTable5.Lookup(-845030601) + isHidden.ToString();
    }
}
