/// <summary>
/// Walks and inserts into a sorted key-value tree stored in nested maps. Each map holds either a
/// list of child maps or a flat array of alternating keys and values under one of two keys. Child
/// maps carry a two-entry array of lower and upper key bounds. Walk visits every pair depth-first
/// and hands it to an IPairHandler. Filter inserts one key and value, descending through children,
/// widening their bounds and keeping each pair array in key order.
/// </summary>
internal sealed class TreeWalker2
{
    private INamedValueMap root;

    public TreeWalker2(INamedValueMap agg)
    {
        root = agg;
    }

    public void Walk(TreeWalker2.IPairHandler action, FormFieldMerger.PageIndexer options)
    {
        Walk(this.root, action, options);
    }

    private void Walk(INamedValueMap dict, TreeWalker2.IPairHandler action, FormFieldMerger.PageIndexer options)
    {
        // The child list is checked first, so a map holding both children and pairs is treated as
        // an inner node and its pairs are skipped.
        if (dict.ContainsKey(StringDecoder2.GetString(1580231742))
            && dict[StringDecoder2.GetString(1580231742)].GetSdl() != null)
        {
            foreach (IStreamObject child in dict[StringDecoder2.GetString(1580231742)].GetSdl())
            {
                if (child.GetNamedValueMap() == null)
                    continue;
                this.Walk(child.GetNamedValueMap(), action, options);
            }
        }
        else if (dict.ContainsKey(StringDecoder2.GetString(1581180141))
            && dict[StringDecoder2.GetString(1581180141)].GetSdl() != null)
        {
            this.Walk(dict[StringDecoder2.GetString(1581180141)].GetSdl(), action, options);
        }
        else if (dict.ContainsKey(StringDecoder2.GetString(1580230524))
            && dict[StringDecoder2.GetString(1580230524)].GetSdl() != null)
        {
            this.Walk(dict[StringDecoder2.GetString(1580230524)].GetSdl(), action, options);
        }
    }

    private void Walk(IMutableNodeList arr, TreeWalker2.IPairHandler action, FormFieldMerger.PageIndexer options)
    {
        var index = 0;

        while (index < arr.GetCount())
        {
            // Entries are read two at a time, key then value: [k1, v1, k2] yields one pair, and
            // the trailing k2 is dropped because it has no value.
            var retrievePairKeyRef = arr[index];
            IStreamObject retrieveNextDictionary = null;
            ++index;
            if (index < arr.GetCount())
            {
                retrieveNextDictionary = arr[index];
            }
            ++index;
            // A missing value, or one with neither GetWav nor GetSdl set, produces no callback.
            if (retrieveNextDictionary != null)
            {
                if (retrieveNextDictionary.GetWav() != null)
                {
                    action.HandlePair(retrievePairKeyRef, retrieveNextDictionary.GetWav(), options);
                }
                else if (retrieveNextDictionary.GetSdl() != null)
                {
                    action.HandlePairList(retrievePairKeyRef, retrieveNextDictionary.GetSdl(), options);
                }
            }
        }
    }

    public void Filter(object key, IChannelState val)
    {
        Filter(this.root, key, val);
    }

    private int CompareKeys(object lhs, object rhs)
    {
        // Two ints compare numerically and two strings through string.Compare. Any other pairing,
        // including a null, counts as equal, so such a key never stops the insertion scan.
        if (lhs is int && rhs is int)
        {
            if ((int)lhs == (int)rhs)
                return 0;
            if ((int)lhs < (int)rhs)
                return -1;
            return 1;
        }
        if (lhs is string && rhs is string)
            return string.Compare((string)lhs, (string)rhs);
        return 0;
    }

    private void Filter(INamedValueMap dict, object key, IChannelState val)
    {
        if (dict.ContainsKey(StringDecoder2.GetString(1580231742))
            && dict[StringDecoder2.GetString(1580231742)].GetSdl() != null)
        {
            this.InsertIntoKids(dict[StringDecoder2.GetString(1580231742)].GetSdl(), key, val);
            return;
        }
        if (dict.ContainsKey(StringDecoder2.GetString(1581180141))
            && dict[StringDecoder2.GetString(1581180141)].GetSdl() != null)
        {
            this.Filter(dict[StringDecoder2.GetString(1581180141)].GetSdl(), key, val);
            return;
        }
        if (dict.ContainsKey(StringDecoder2.GetString(1580230524))
            && dict[StringDecoder2.GetString(1580230524)].GetSdl() != null)
        {
            this.Filter(dict[StringDecoder2.GetString(1580230524)].GetSdl(), key, val);
        }
    }

    private object GetKeyValue(IStreamObject item)
    {
        // Numeric keys come back as an int through IntValue, text keys as a string; anything else
        // yields null.
        if (item.GetSm() != null)
            return item.GetSm().IntValue();
        if (item.GetEpg() != null)
            return item.GetEpg().ReadToken();
        if (item.GetYuv() != null)
            return item.GetYuv().ToString();
        return null;
    }

    private IStreamObject CreateKey(object key)
    {
        // An int key becomes a NumericValue4 holding the value as a double; a string key is built
        // against the root cast to DocumentContext.
        if (key is int)
            return new NumericValue4((double)(int)key);
        if (key is string)
            return new EncodedText2((DocumentContext)this.root, (string)key);
        return null;
    }

    private void Filter(IMutableNodeList arr, object key, IChannelState val)
    {
        int index = 0;
        // Scans only the key slots at even indices and stops at the first key greater than the new
        // one. With keys 1, 5, 9 and new key 6, the scan stops at index 4, so 6 goes to index 4
        // and its value to 5. An equal key does not stop the scan, so the new pair lands after an
        // existing pair with that key.
        for (; index < arr.GetCount(); index += 2)
        {
            object current = this.GetKeyValue(arr[index]);
            if (this.CompareKeys(key, current) < 0)
                break;
        }
        IStreamObject keyObject = this.CreateKey(key);
        // Past the end, the pair is appended; this also covers an empty array.
        if (index >= arr.GetCount())
        {
            arr.Add(keyObject);
            arr.Add(val);
            return;
        }
        arr.Insert(keyObject, index);
        ++index;
        arr.Insert(val, index);
    }

    private void InsertIntoKids(IMutableNodeList arr, object key, IChannelState val)
    {
        for (int index = 0; index < arr.GetCount(); index++)
        {
            INamedValueMap kid = arr[index].GetNamedValueMap();
            if (kid == null)
                continue;
            if (kid.ContainsKey(StringDecoder2.GetString(1581169937))
                && kid[StringDecoder2.GetString(1581169937)].GetSdl() != null)
            {
                IMutableNodeList limits = kid[StringDecoder2.GetString(1581169937)].GetSdl();
                // Normalised first so that indices 0 and 1 exist before they are read.
                this.NormalizeLimits(kid, limits);
                object lower = this.GetKeyValue(limits[0]);
                object upper = this.GetKeyValue(limits[1]);
                int lowerCmp = this.CompareKeys(key, lower);
                int upperCmp = this.CompareKeys(key, upper);
                // Every branch returns, so the key always goes into the first child map that has a
                // bounds array; the comparisons only pick which bound changes. With bounds 10 and
                // 20, key 15 leaves both, 5 lowers the first to 5, and 25 raises the second to 25.
                if (lowerCmp >= 0 && upperCmp <= 0)
                {
                    this.Filter(kid, key, val);
                    return;
                }
                if (lowerCmp < 0)
                {
                    this.Filter(kid, key, val);
                    limits[0] = this.CreateKey(key);
                    return;
                }
                this.Filter(kid, key, val);
                limits[1] = this.CreateKey(key);
                return;
            }
        }
    }

    private void NormalizeLimits(INamedValueMap dict, IMutableNodeList limits)
    {
        // A two-entry array is used as is. A one-entry array is emptied, and bounds are then
        // appended from the subtree's first and last keys.
        if (limits.GetCount() == 2)
            return;
        if (limits.GetCount() == 1)
            limits.RemoveAt(0);
        IStreamObject first = this.FindBoundary(dict, false);
        if (first == null)
        {
            // If the subtree has no keys, both bounds become integer zero, with the two slots
            // sharing one key object.
            IStreamObject zero = this.CreateKey(0);
            limits.AddRange(new IStreamObject[] { zero, zero });
            return;
        }
        IStreamObject last = this.FindBoundary(dict, true);
        if (last == null)
        {
            limits.AddRange(new IStreamObject[] { first, first });
            return;
        }
        limits.Add(first);
        limits.Add(last);
    }

    private IStreamObject FindBoundary(INamedValueMap dict, bool last)
    {
        int index = 0;
        if (dict.ContainsKey(StringDecoder2.GetString(1581180141)))
        {
            if (dict[StringDecoder2.GetString(1581180141)].GetSdl() != null)
            {
                IMutableNodeList names = dict[StringDecoder2.GetString(1581180141)].GetSdl();
                if (names.GetCount() == 0)
                    return null;
                if (last)
                    index = names.GetCount() - 2;
                return names[index];
            }
        }
        // Also reached when the pair key exists but holds no list; the search then descends into
        // the first or last child.
        if (dict.ContainsKey(StringDecoder2.GetString(1580231742))
            && dict[StringDecoder2.GetString(1580231742)].GetSdl() != null)
        {
            IMutableNodeList kids = dict[StringDecoder2.GetString(1580231742)].GetSdl();
            if (kids.GetCount() == 0)
                return null;
            if (last)
                index = kids.GetCount() - 1;
            INamedValueMap kid = kids[index].GetNamedValueMap();
            if (kid == null)
                return null;
            return this.FindBoundary(kid, last);
        }
        return null;
    }

    /// <summary>
    /// Receives each pair from Walk: HandlePair when the value is a single item, HandlePairList
    /// when it is a list.
    /// </summary>
    public interface IPairHandler
    {
        void HandlePair(IStreamObject key, IChannelState val, FormFieldMerger.PageIndexer options);

        void HandlePairList(IStreamObject key, IMutableNodeList val, FormFieldMerger.PageIndexer options);
    }
}
