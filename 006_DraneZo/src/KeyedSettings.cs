/*
 * Stores string values under AttributeKey2 keys in one private map and offers an indexer plus a
 * named getter and setter per fixed key, all routed through GetValue and SetValue. Unset keys read
 * back as null. Equality and hashing compare the stored key-value pairs rather than instance
 * identity, with the hash cached inside the map and recomputed lazily after a change.
 * FormatEntries and FormatReport render the pairs as text, naming each key through
 * ErrorCodeTable.LookupName, and return an empty string when nothing is stored.
 */
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using System;
using System.Text;

internal sealed class KeyedSettings
{
    /// <summary>
    /// Wraps a Dictionary so the content hash can be cached. It exposes only setting, lookup, count
    /// and enumeration, with no removal, so an entry stays in the map once it has been added.
    /// </summary>
    private sealed class ValueMap : System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<AttributeKey2, string>>, System.Collections.IEnumerable
    {
        private System.Collections.Generic.Dictionary<AttributeKey2, string> entries
            = new System.Collections.Generic.Dictionary<AttributeKey2, string>();
        /// <summary>
        /// Starts false with cachedHash at 0, which is exactly the hash an empty map computes, so a
        /// fresh map needs no initial recomputation.
        /// </summary>
        private bool hashDirty;
        private int cachedHash;
        /// <summary>
        /// Adds or overwrites an entry. Storing null keeps the key in the map, so it still counts
        /// in GetCount and in equality even though it reads back as null. The dirty flag is raised
        /// even when the value is unchanged, which costs only a recompute.
        /// </summary>
        public void Set(AttributeKey2 key, string value)
        {
            this.entries[key] = value;
            this.hashDirty = true;
        }
        /// <summary>
        /// Returns null both for a missing key and for a key stored with null, so callers cannot
        /// tell these two cases apart from the result.
        /// </summary>
        public string TryGetValue(AttributeKey2 key)
        {
            string value;
            if (!this.entries.TryGetValue(key, out value))
            {
                value = null;
            }
            return value;
        }
        public int GetCount()
        {
            return this.entries.Count;
        }
        public System.Collections.Generic.IEnumerator<System.Collections.Generic.KeyValuePair<AttributeKey2, string>>
            GetEnumerator()
        {
            // The dictionary's struct enumerator is boxed into the interface, and the order is
            // whatever the dictionary yields. Adding a new key through Set while enumerating makes
            // the next MoveNext throw InvalidOperationException.
            return (System.Collections.Generic.IEnumerator<System.Collections.Generic
                .KeyValuePair<AttributeKey2, string>>)this.entries.GetEnumerator();
        }
        /// <summary>
        /// Returns false for null or for another type. The cached hashes act as a cheap filter:
        /// unequal hashes prove the contents differ, while equal hashes still need the
        /// entry-by-entry check below.
        /// </summary>
        public override bool Equals(object obj)
        {
            KeyedSettings.ValueMap other = obj as KeyedSettings.ValueMap;
            if (other == null)
            {
                return false;
            }
            if (this.GetHashCode() != other.GetHashCode())
            {
                return false;
            }
            if (this.entries.Count != other.entries.Count)
            {
                return false;
            }
            // Only this map's entries are checked against the other. With equal counts, every
            // key of the other map is then covered as well.
            foreach (System.Collections.Generic.KeyValuePair<AttributeKey2, string> entry in this.entries)
            {
                // The key is checked before the value is read so that the other map's indexer
                // cannot throw KeyNotFoundException. Values then compare ordinally, with two nulls
                // counted as equal.
                if (!other.entries.ContainsKey(entry.Key))
                {
                    return false;
                }
                else if (!string.Equals(entry.Value, other.entries[entry.Key]))
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// XORs each key hash with its value hash and folds all pairs together by XOR, so the
        /// result does not depend on enumeration order. Example: a map holding only key K with null
        /// yields K's hash, and adding key L with value v XORs in the hashes of both L and v.
        /// </summary>
        public override int GetHashCode()
        {
            // Recomputed only after a Set since the last call. Otherwise the stored value is
            // returned in constant time.
            if (this.hashDirty)
            {
                int hash = 0;
                foreach (System.Collections.Generic.KeyValuePair<AttributeKey2, string> entry in this.entries)
                {
                    // A null value contributes zero to the hash.
                    hash ^= entry.Key.GetHashCode() ^ (entry.Value == null ? 0 : entry.Value.GetHashCode());
                }
                this.cachedHash = hash;
                this.hashDirty = false;
            }
            return this.cachedHash;
        }
        System.Collections.IEnumerator
            System.Collections.IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
    }
    
    /// <summary>
    /// Created with the instance and never replaced, so every accessor, the hash and the equality
    /// check all act on the same map.
    /// </summary>
    private KeyedSettings.ValueMap values = new KeyedSettings.ValueMap();
    /// <summary>
    /// IndexerName renames the compiled indexer property from the default Item to Entry, the name
    /// that reflection and other .NET languages see. C# callers still use brackets.
    /// </summary>
    [IndexerName("Entry")]
    public string this[AttributeKey2 key]
    {
        get
        {
            return this.GetValue(key);
        }
        set
        {
            this.SetValue(key, value);
        }
    }
    /// <summary>
    /// Each named accessor pair reads or writes one fixed AttributeKey2 member through GetValue and
    /// SetValue. The pairs are not in numeric order and the numbers have gaps, so match each pair
    /// by the key it passes. A getter returns null when its slot has not been set.
    /// </summary>
    public string GetSlot0()
    {
        return this.GetValue(AttributeKey2.Slot0);
    }
    /// <summary>
    /// Setting null still leaves the slot present in the map. Unlike a slot that was never set, it
    /// then counts toward equality and appears in the formatted output.
    /// </summary>
    public void SetSlot0(string value)
    {
        this.SetValue(AttributeKey2.Slot0, value);
    }
    public string GetSlot1()
    {
        return this.GetValue(AttributeKey2.Slot1);
    }
    public void SetSlot1(string value)
    {
        this.SetValue(AttributeKey2.Slot1, value);
    }
    public string GetSlot2()
    {
        return this.GetValue(AttributeKey2.Slot2);
    }
    public void SetSlot2(string value)
    {
        this.SetValue(AttributeKey2.Slot2, value);
    }
    public string GetSlot3()
    {
        return this.GetValue(AttributeKey2.Slot3);
    }
    public void SetSlot3(string value)
    {
        this.SetValue(AttributeKey2.Slot3, value);
    }
    public string GetSlot4()
    {
        return this.GetValue(AttributeKey2.Slot4);
    }
    public void SetSlot4(string value)
    {
        this.SetValue(AttributeKey2.Slot4, value);
    }
    public string GetSlot5()
    {
        return this.GetValue(AttributeKey2.Slot5);
    }
    public void SetSlot5(string value)
    {
        this.SetValue(AttributeKey2.Slot5, value);
    }
    public string GetSlot11()
    {
        return this.GetValue(AttributeKey2.Slot11);
    }
    public void SetSlot11(string value)
    {
        this.SetValue(AttributeKey2.Slot11, value);
    }
    public string GetSlot21()
    {
        return this.GetValue(AttributeKey2.Slot21);
    }
    public void SetSlot21(string value)
    {
        this.SetValue(AttributeKey2.Slot21, value);
    }
    public string GetSlot22()
    {
        return this.GetValue(AttributeKey2.Slot22);
    }
    public void SetSlot22(string value)
    {
        this.SetValue(AttributeKey2.Slot22, value);
    }
    public string GetSlot23()
    {
        return this.GetValue(AttributeKey2.Slot23);
    }
    public void SetSlot23(string value)
    {
        this.SetValue(AttributeKey2.Slot23, value);
    }
    public string GetSlot24()
    {
        return this.GetValue(AttributeKey2.Slot24);
    }
    public void SetSlot24(string value)
    {
        this.SetValue(AttributeKey2.Slot24, value);
    }
    public string GetSlot12()
    {
        return this.GetValue(AttributeKey2.Slot12);
    }
    public void SetSlot12(string value)
    {
        this.SetValue(AttributeKey2.Slot12, value);
    }
    public string GetSlot13()
    {
        return this.GetValue(AttributeKey2.Slot13);
    }
    public void SetSlot13(string value)
    {
        this.SetValue(AttributeKey2.Slot13, value);
    }
    public string GetSlot14()
    {
        return this.GetValue(AttributeKey2.Slot14);
    }
    public void SetSlot14(string value)
    {
        this.SetValue(AttributeKey2.Slot14, value);
    }
    public string GetSlot25()
    {
        return this.GetValue(AttributeKey2.Slot25);
    }
    public void SetSlot25(string value)
    {
        this.SetValue(AttributeKey2.Slot25, value);
    }
    public string GetSlot15()
    {
        return this.GetValue(AttributeKey2.Slot15);
    }
    public void SetSlot15(string value)
    {
        this.SetValue(AttributeKey2.Slot15, value);
    }
    public string GetSlot16()
    {
        return this.GetValue(AttributeKey2.Slot16);
    }
    public void SetSlot16(string value)
    {
        this.SetValue(AttributeKey2.Slot16, value);
    }
    public string GetSlot26()
    {
        return this.GetValue(AttributeKey2.Slot26);
    }
    public void SetSlot26(string value)
    {
        this.SetValue(AttributeKey2.Slot26, value);
    }
    public string GetSlot19()
    {
        return this.GetValue(AttributeKey2.Slot19);
    }
    public void SetSlot19(string value)
    {
        this.SetValue(AttributeKey2.Slot19, value);
    }
    public string GetSlot20()
    {
        return this.GetValue(AttributeKey2.Slot20);
    }
    public void SetSlot20(string value)
    {
        this.SetValue(AttributeKey2.Slot20, value);
    }
    public string GetSlot28()
    {
        return this.GetValue(AttributeKey2.Slot28);
    }
    public void SetSlot28(string value)
    {
        this.SetValue(AttributeKey2.Slot28, value);
    }
    public string GetSlot29()
    {
        return this.GetValue(AttributeKey2.Slot29);
    }
    public void SetSlot29(string value)
    {
        this.SetValue(AttributeKey2.Slot29, value);
    }
    public string GetSlot30()
    {
        return this.GetValue(AttributeKey2.Slot30);
    }
    public void SetSlot30(string value)
    {
        this.SetValue(AttributeKey2.Slot30, value);
    }
    public string GetSlot31()
    {
        return this.GetValue(AttributeKey2.Slot31);
    }
    public void SetSlot31(string value)
    {
        this.SetValue(AttributeKey2.Slot31, value);
    }
    public string GetSlot32()
    {
        return this.GetValue(AttributeKey2.Slot32);
    }
    public void SetSlot32(string value)
    {
        this.SetValue(AttributeKey2.Slot32, value);
    }
    public string GetSlot35()
    {
        return this.GetValue(AttributeKey2.Slot35);
    }
    public void SetSlot35(string value)
    {
        this.SetValue(AttributeKey2.Slot35, value);
    }
    public string GetSlot36()
    {
        return this.GetValue(AttributeKey2.Slot36);
    }
    public void SetSlot36(string value)
    {
        this.SetValue(AttributeKey2.Slot36, value);
    }
    public string GetSlot34()
    {
        return this.GetValue(AttributeKey2.Slot34);
    }
    public void SetSlot34(string value)
    {
        this.SetValue(AttributeKey2.Slot34, value);
    }
    public string GetSlot37()
    {
        return this.GetValue(AttributeKey2.Slot37);
    }
    public void SetSlot37(string value)
    {
        this.SetValue(AttributeKey2.Slot37, value);
    }
    public string GetSlot38()
    {
        return this.GetValue(AttributeKey2.Slot38);
    }
    public void SetSlot38(string value)
    {
        this.SetValue(AttributeKey2.Slot38, value);
    }
    public string GetSlot39()
    {
        return this.GetValue(AttributeKey2.Slot39);
    }
    public void SetSlot39(string value)
    {
        this.SetValue(AttributeKey2.Slot39, value);
    }
    public string GetSlot40()
    {
        return this.GetValue(AttributeKey2.Slot40);
    }
    public void SetSlot40(string value)
    {
        this.SetValue(AttributeKey2.Slot40, value);
    }
    public string GetSlot41()
    {
        return this.GetValue(AttributeKey2.Slot41);
    }
    public void SetSlot41(string value)
    {
        this.SetValue(AttributeKey2.Slot41, value);
    }
    public string GetSlot43()
    {
        return this.GetValue(AttributeKey2.Slot43);
    }
    public void SetSlot43(string value)
    {
        this.SetValue(AttributeKey2.Slot43, value);
    }
    public string GetSlot44()
    {
        return this.GetValue(AttributeKey2.Slot44);
    }
    public void SetSlot44(string value)
    {
        this.SetValue(AttributeKey2.Slot44, value);
    }
    public string GetSlot17()
    {
        return this.GetValue(AttributeKey2.Slot17);
    }
    public void SetSlot17(string value)
    {
        this.SetValue(AttributeKey2.Slot17, value);
    }
    public string GetSlot46()
    {
        return this.GetValue(AttributeKey2.Slot46);
    }
    public void SetSlot46(string value)
    {
        this.SetValue(AttributeKey2.Slot46, value);
    }
    public string GetSlot47()
    {
        return this.GetValue(AttributeKey2.Slot47);
    }
    public void SetSlot47(string value)
    {
        this.SetValue(AttributeKey2.Slot47, value);
    }
    public string GetSlot45()
    {
        return this.GetValue(AttributeKey2.Slot45);
    }
    public void SetSlot45(string value)
    {
        this.SetValue(AttributeKey2.Slot45, value);
    }
    public string GetSlot48()
    {
        return this.GetValue(AttributeKey2.Slot48);
    }
    public void SetSlot48(string value)
    {
        this.SetValue(AttributeKey2.Slot48, value);
    }
    public string GetSlot18()
    {
        return this.GetValue(AttributeKey2.Slot18);
    }
    public void SetSlot18(string value)
    {
        this.SetValue(AttributeKey2.Slot18, value);
    }
    public string GetSlot49()
    {
        return this.GetValue(AttributeKey2.Slot49);
    }
    public void SetSlot49(string value)
    {
        this.SetValue(AttributeKey2.Slot49, value);
    }
    public string GetSlot50()
    {
        return this.GetValue(AttributeKey2.Slot50);
    }
    public void SetSlot50(string value)
    {
        this.SetValue(AttributeKey2.Slot50, value);
    }
    public string GetSlot54()
    {
        return this.GetValue(AttributeKey2.Slot54);
    }
    public void SetSlot54(string value)
    {
        this.SetValue(AttributeKey2.Slot54, value);
    }
    public string GetSlot55()
    {
        return this.GetValue(AttributeKey2.Slot55);
    }
    public void SetSlot55(string value)
    {
        this.SetValue(AttributeKey2.Slot55, value);
    }
    public string GetSlot56()
    {
        return this.GetValue(AttributeKey2.Slot56);
    }
    public void SetSlot56(string value)
    {
        this.SetValue(AttributeKey2.Slot56, value);
    }
    public string GetSlot53()
    {
        return this.GetValue(AttributeKey2.Slot53);
    }
    public void SetSlot53(string value)
    {
        this.SetValue(AttributeKey2.Slot53, value);
    }
    public string GetSlot57()
    {
        return this.GetValue(AttributeKey2.Slot57);
    }
    public void SetSlot57(string value)
    {
        this.SetValue(AttributeKey2.Slot57, value);
    }
    /// <summary>
    /// Single read path for the indexer and all named getters. A missing key yields null rather
    /// than an exception.
    /// </summary>
    private string GetValue(AttributeKey2 key)
    {
        return this.values.TryGetValue(key);
    }
    /// <summary>
    /// Single write path: every change goes through ValueMap.Set, which invalidates the cached
    /// hash.
    /// </summary>
    private void SetValue(AttributeKey2 key, string value)
    {
        this.values.Set(key, value);
    }
    /// <summary>
    /// Delegates to IsSameContent, so a null argument or an object of another type gives false.
    /// </summary>
    public override bool Equals(object obj)
    {
        KeyedSettings other = obj as KeyedSettings;
        return this.IsSameContent(other);
    }
    /// <summary>
    /// Derived from the stored pairs, so it changes after any set. An instance must not be modified
    /// while it is a key in a hash-based collection, or that collection can no longer find it.
    /// </summary>
    public override int GetHashCode()
    {
        return this.values.GetHashCode();
    }
    /// <summary>
    /// Reference identity returns true at once and mismatched content hashes return false. Only
    /// after both checks are the entries compared one by one.
    /// </summary>
    public bool IsSameContent(KeyedSettings other)
    {
        if (other == null)
        {
            return false;
        }
        if ((object)this == (object)other)
        {
            return true;
        }
        if (this.values.GetHashCode() != other.values.GetHashCode())
        {
            return false;
        }
        return this.values.Equals(other.values);
    }
    /// <summary>
    /// Appends one formatted piece per entry in dictionary enumeration order, adding nothing beyond
    /// what the format string contains. Each key is shown by the name ErrorCodeTable.LookupName
    /// returns for it.
    /// </summary>
    public string FormatEntries()
    {
        if (this.values.GetCount() == 0)
        {
            return string.Empty;
        }
        System.Text.StringBuilder builder = new System.Text.StringBuilder();
        foreach (System.Collections.Generic.KeyValuePair<AttributeKey2, string> entry in
            this.values)
        {
            builder.AppendFormat(StringDecoder2.GetString(1580725724), ErrorCodeTable.LookupName(entry.Key),
                entry.Value);
        }
        return builder.ToString();
    }
    /// <summary>
    /// Works like FormatEntries but wraps the entries in a block: a header built from the title,
    /// one piece per entry with Environment.NewLine passed as the third format argument, and a
    /// closing line. With no entries the whole block, title included, is left out and an empty
    /// string is returned.
    /// </summary>
    internal string FormatReport(string title)
    {
        if (this.values.GetCount() == 0)
        {
            return string.Empty;
        }
        System.Text.StringBuilder builder = new System.Text.StringBuilder();
        builder.AppendLine(title + StringDecoder2.GetString(1580725741));
        foreach (System.Collections.Generic.KeyValuePair<AttributeKey2, string> entry in
            this.values)
        {
            builder.AppendFormat(StringDecoder2.GetString(1580725732),
                ErrorCodeTable.LookupName(entry.Key), entry.Value, System.Environment.NewLine);
        }
        // AppendLine ends the closing line with Environment.NewLine, just as it ends the header.
        builder.AppendLine(StringDecoder2.GetString(1580711058));
        return builder.ToString();
    }
}
