/*
 * Maintains an ordered integer-keyed tree stored inside named-value maps. A leaf keeps a flat
 * entries list of key/value pairs sorted by key, a branch keeps an ordered children list, and each
 * node carries a two-item limits list holding its lowest and highest key. SetRange and Remove
 * recurse from the root down to the covering leaf, then fix the limits on each node as the
 * recursion unwinds. FindChild chooses a child by those limits, so later lookups depend on them
 * being correct. GetValue and Keys only read the tree, and every new node is created against the
 * root's document context.
 */
using System.Collections.Generic;

internal sealed class RangeEditor {
    /// <summary>
    /// Root of the tree. It is also cast to DocumentContext when new nodes are built, and its owner
    /// supplies object numbers.
    /// </summary>
    private readonly INamedValueMap root;

    public RangeEditor(INamedValueMap map) {
        root = map;
    }

    /// <summary>
    /// The value is cast to IStreamObject, so the map passed in must also implement that interface
    /// or the cast throws.
    /// </summary>
    public void SetRange(int key, INamedValueMap value) {
        SetRange(root, key, (IStreamObject)value);
    }

    /// <summary>
    /// Inserts below this node first, then widens this node's limits to include the key. Branch
    /// limits only grow here and are never recomputed from the children.
    /// </summary>
    private void SetRange(INamedValueMap node, int key, IStreamObject value) {
        INamedValueMap child;
        if (IsLeaf(node)) {
            SetInLeaf(node, key, value);
        } else {
            child = FindChild(node, key, true);
            SetRange(child, key, value);
        }

        IMutableNodeList limits = null;
        // A node without limits gets a fresh pair set to the first key on both sides.
        if (!node.ContainsKey(StringDecoder2.GetString(1581169937))) {
            limits = new JsonArrayNode((DocumentContext)root);
            limits.Add(new NumericValue4((double)key));
            limits.Add(new NumericValue4((double)key));
            node.AddChild(StringDecoder2.GetString(1581169937), (IStreamObject)limits);
        } else {
            limits = node[StringDecoder2.GetString(1581169937)].GetSdl();
        }

        // Example: limits [5, 9] with key 12 become [5, 12], and key 3 then makes them [3, 12]. A
        // key already inside the range leaves both limits unchanged.
        if (limits[0].GetSm().IntValue() > key) {
            limits[0] = new NumericValue4((double)key);
        }

        if (limits[1].GetSm().IntValue() < key) {
            limits[1] = new NumericValue4((double)key);
        }
    }

    public bool Remove(int key) {
        return Remove(root, key);
    }

    /// <summary>
    /// Limits are recomputed only when a pair was actually removed. Because this runs after the
    /// recursive call, a parent reads its child's already-updated limits.
    /// </summary>
    private bool Remove(INamedValueMap node, int key) {
        bool result = false;
        if (IsLeaf(node)) {
            result = RemoveFromLeaf(node, key);
        } else {
            INamedValueMap child = FindChild(node, key, false);
            if (child != null) {
                result = Remove(child, key);
            }
        }
        if (result) {
            UpdateLimits(node);
        }
        return result;
    }

    /// <summary>
    /// Scans only even indices, where keys sit. It removes the matching key and then its value from
    /// the same position, because the first RemoveAt shifts the value down into that slot.
    /// </summary>
    private bool RemoveFromLeaf(INamedValueMap node, int key) {
        bool result = false;
        if (node.ContainsKey(StringDecoder2.GetString(1581180141))) {
            if (node[StringDecoder2.GetString(1581180141)] != null &&
                node[StringDecoder2.GetString(1581180141)].GetSdl() != null) {
                IMutableNodeList entries = node[StringDecoder2.GetString(1581180141)].GetSdl();
                int index = 0;
                int position = -1;
                for (; index < entries.GetCount(); index += 2) {
                    if (entries[index] != null && entries[index].GetSm() != null &&
                        entries[index].GetSm().IntValue() == key) {
                        position = index;
                        break;
                    }
                }
                if (position != -1) {
                    // The second bound check covers an odd-length list whose matching key is the
                    // last item and has no value after it.
                    if (position < entries.GetCount()) {
                        entries.RemoveAt(position);
                    }
                    if (position < entries.GetCount()) {
                        entries.RemoveAt(position);
                    }
                    result = true;
                }
            }
        }
        return result;
    }

    /// <summary>
    /// Returns null unless the limits list exists and holds at least two items, so callers can
    /// index [0] and [1] without further checks.
    /// </summary>
    private IMutableNodeList GetLimits(INamedValueMap node) {
        IMutableNodeList result = null;
        if (node.ContainsKey(StringDecoder2.GetString(1581169937))) {
            if (node[StringDecoder2.GetString(1581169937)].GetSdl() != null) {
                IMutableNodeList limits = node[StringDecoder2.GetString(1581169937)].GetSdl();
                if (limits.GetCount() >= 2) {
                    result = limits;
                }
            }
        }
        return result;
    }

    /// <summary>
    /// A node without usable limits reports {0, 0}, which FindChild treats as a range covering only
    /// key 0.
    /// </summary>
    private int[] GetLimitValues(INamedValueMap node) {
        IMutableNodeList limits = GetLimits(node);
        if (limits != null) {
            return new int[] {
                limits[0].GetSm().IntValue(),
                limits[1].GetSm().IntValue()
            };
        }

        return new int[2];
    }

    /// <summary>
    /// A leaf takes its limits from its first and last keys. A branch takes the low limit of its
    /// first child and the high limit of its last child, which relies on the children staying in
    /// key order. A node with no limits list is left untouched.
    /// </summary>
    private void UpdateLimits(INamedValueMap node) {
        IMutableNodeList limits = GetLimits(node);
        if (limits != null) {
            if (node.ContainsKey(StringDecoder2.GetString(1581180141)) &&
                node[StringDecoder2.GetString(1581180141)].GetSdl() != null) {
                IMutableNodeList entries = node[StringDecoder2.GetString(1581180141)].GetSdl();
                // Takes the first and the second-to-last entry as the lowest and highest key,
                // which relies on the entry list staying sorted and paired; an emptied leaf keeps
                // its previous limits.
                if (entries.GetCount() >= 2 && entries[0] != null) {
                    if (entries[0].GetSm() != null) {
                        limits[0] = new NumericValue4((double)entries[0].GetSm().IntValue());
                    }
                }
                // Example: entries [2, a, 7, b] have count 4, so lastKeyIndex is 2 and the high
                // limit becomes 7.
                int lastKeyIndex = entries.GetCount() - 2;
                if (lastKeyIndex >= 0 && entries[lastKeyIndex] != null && entries[lastKeyIndex].GetSm() != null) {
                    limits[1] = new NumericValue4((double)entries[lastKeyIndex].GetSm().IntValue());
                    return;
                }
            } else if (node.ContainsKey(StringDecoder2.GetString(1580231742)) &&
                       node[StringDecoder2.GetString(1580231742)].GetSdl() != null) {
                IMutableNodeList children = node[StringDecoder2.GetString(1580231742)].GetSdl();
                if (children.GetCount() > 0) {
                    if (children[0] != null && children[0].GetNamedValueMap() != null) {
                        limits[0] = new NumericValue4((double)GetLimitValues(children[0].GetNamedValueMap())[0]);
                    }
                    int lastIndex = children.GetCount() - 1;
                    if (children[lastIndex] != null && children[lastIndex].GetNamedValueMap() != null) {
                        limits[1] = new NumericValue4((double)GetLimitValues(children[lastIndex].GetNamedValueMap())[1]);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Any node holding a children entry counts as a branch, even when that list is empty.
    /// </summary>
    private bool IsLeaf(INamedValueMap node) {
        return !node.ContainsKey(StringDecoder2.GetString(1580231742));
    }

    /// <summary>
    /// Walks children in order and returns the first whose range contains the key; a key below a
    /// child's lower limit stops the scan at that child's index, and a new child is inserted there
    /// when creation is asked for.
    /// </summary>
    private INamedValueMap FindChild(INamedValueMap node, int key, bool createIfMissing) {
        // Example: children covering 1..5 and 10..20 with key 7. The first child does not contain
        // 7, and 7 is below 10, so the scan stops at index 1 and a new leaf is inserted there. A
        // key of 25 runs past the end, and the new leaf is appended.
        int index;
        IMutableNodeList children = node[StringDecoder2.GetString(1580231742)].GetSdl();
        INamedValueMap addition;
        for (index = 0; index < children.GetCount(); index++) {
            INamedValueMap child = children[index].GetNamedValueMap();
            int[] limits = GetLimitValues(child);
            int startKey = limits[0];
            int endKey = limits[1];

            if (key < startKey) {
                break;
            }
            if (key <= endKey) {
                return child;
            }
        }

        if (createIfMissing) {
            // The new leaf has an entries list but no limits. SetRange gives it limits once the
            // recursive insert into it returns, and until then GetLimitValues reports {0, 0} for
            // it.
            addition = new DictionaryNode((DocumentContext)root);
            addition.AddChild(StringDecoder2.GetString(1581180141), (IStreamObject)new JsonArrayNode((DocumentContext)root));
            if (index >= children.GetCount()) {
                children.Add((IStreamObject)addition);
            } else {
                children.Insert((IStreamObject)addition, index);
            }

            return addition;
        }

        return null;
    }

    /// <summary>
    /// A value whose GetWav is null is first wrapped in a LazyPdfObject, and each such wrap takes
    /// the next object number from the root's owner. The loop either replaces the value of an equal
    /// key or stops at the first larger key to keep the list sorted.
    /// </summary>
    private void SetInLeaf(INamedValueMap node, int key, IStreamObject value) {
        IMutableNodeList entries = node[StringDecoder2.GetString(1581180141)].GetSdl();
        int index = 0;
        if (value.GetWav() == null) {
            value = new LazyPdfObject((DocumentContext)root, root.GetOwner().NextObjectNumber(), 0, value);
        }

        for (; index < entries.GetCount(); index += 2) {
            int current = entries[index].GetSm().IntValue();

            if (current == key) {
                entries[index + 1] = value;
                return;
            }

            if (current > key) {
                break;
            }
        }

        if (index >= entries.GetCount()) {
            entries.Add(new NumericValue4((double)key));
            entries.Add(value);
            return;
        }

        // Example: entries [2, a, 7, b] with key 5 stop at index 2, so the key goes in at index 2
        // and the value at index 3, giving [2, a, 5, v, 7, b].
        entries.Insert(new NumericValue4((double)key), index);
        entries.Insert(value, index + 1);
    }

    /// <summary>
    /// Descends through branches to the leaf covering the key; null is returned when none does.
    /// </summary>
    public IStreamObject GetValue(int key) {
        IStreamObject result = null;
        INamedValueMap node = root;
        while (node != null && !IsLeaf(node)) {
            node = FindChild(node, key, false);
        }

        // The node is null when some branch had no child covering the key. Otherwise the leaf is
        // scanned key by key, and the first match wins.
        if (node != null) {
            IMutableNodeList entries = node[StringDecoder2.GetString(1581180141)].GetSdl();
            for (int i = 0; i < entries.GetCount(); i += 2) {
                if (entries[i].GetSm().IntValue() == key) {
                    result = entries[i + 1];
                    break;
                }
            }
        }

        return result;
    }

    /// <summary>
    /// Visits children in list order, so the keys come out ascending as long as leaves and children
    /// are kept sorted. A leaf without an entries list contributes nothing.
    /// </summary>
    private void CollectKeys(INamedValueMap node, List<int> keys) {
        if (IsLeaf(node)) {
            if (node.ContainsKey(StringDecoder2.GetString(1581180141)) &&
                node[StringDecoder2.GetString(1581180141)].GetSdl() != null) {
                IMutableNodeList entries = node[StringDecoder2.GetString(1581180141)].GetSdl();
                for (int i = 0; i < entries.GetCount(); i += 2) {
                    keys.Add(entries[i].GetSm().IntValue());
                }
                return;
            }
        } else if (node.ContainsKey(StringDecoder2.GetString(1580231742)) &&
                   node[StringDecoder2.GetString(1580231742)].GetSdl() != null) {
            foreach (IStreamObject item in node[StringDecoder2.GetString(1580231742)].GetSdl()) {
                if (item.GetNamedValueMap() != null) {
                    CollectKeys(item.GetNamedValueMap(), keys);
                }
            }
        }
    }

    /// <summary>
    /// Builds a new list on each call, so callers may modify it without affecting the tree.
    /// </summary>
    public List<int> Keys() {
        List<int> keys = new List<int>();
        CollectKeys(root, keys);
        return keys;
    }
}
