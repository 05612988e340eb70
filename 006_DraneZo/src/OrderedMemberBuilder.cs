/*
 * Wraps a dictionary-backed node. When given a parent node, it appends itself to an array stored
 * under one key of that parent. A new object gets fresh arrays under the key GetKeyName reports
 * and under a second key. An existing object with a parent gets fresh arrays under that second key
 * and under the parent's list key. Defined keys come from the first element of each entry and are
 * sorted with a culture-invariant comparer.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

internal sealed class OrderedMemberBuilder : DictionaryObjectBase
{
    private OrderedMemberBuilder(ITreeNode2 node, bool isNew) : base((DocumentContext)node)
    {
        // A new object requires a parent node. A null node is allowed only when the object is not
        // new, and in that case only the base constructor runs.
        if (isNew && node == null)
        {
            throw new ArgumentNullException(StringDecoder2.GetString(1581180342), StringDecoder2.GetString(1581179979));
        }
        if (node != null)
        {
            INamedValueMap map = (INamedValueMap)node.Resolve();
            IMutableNodeList list = null;
            // Reuses the parent's array when the key is present and yields a list. Otherwise a
            // fresh array is created and stored on the parent before this object is appended to
            // it.
            if (map.ContainsKey(StringDecoder2.GetString(1580231742)))
            {
                list = map.GetChild(StringDecoder2.GetString(1580231742)).GetSdl();
            }
            if (list == null)
            {
                list = PdfObjectFactory.CreateArray((DocumentContext)node);
                map.SetChild(StringDecoder2.GetString(1580231742), (IStreamObject)list);
            }
            list.Add((IStreamObject)this);
        }
        // New objects return here, so the branch below runs only for existing objects.
        if (isNew)
        {
            GetDictionary().SetChild(StringDecoder2.GetString(1580230524), (IStreamObject)PdfObjectFactory.CreateArray((DocumentContext)node));
            GetDictionary().SetChild(StringDecoder2.GetString(1581169937), (IStreamObject)PdfObjectFactory.CreateArray((DocumentContext)node));
            return;
        }
        if (node != null)
        {
            GetDictionary().SetChild(StringDecoder2.GetString(1581169937), (IStreamObject)PdfObjectFactory.CreateArray((DocumentContext)node));
            GetDictionary().SetChild(StringDecoder2.GetString(1580231742), (IStreamObject)PdfObjectFactory.CreateArray((DocumentContext)node));
        }
    }

    protected override ITreeNode2 WrapNode(ITreeNode2 node, bool isNew)
    {
        return new OrderedMemberBuilder(node, isNew);
    }

    protected override string GetKeyName()
    {
        return StringDecoder2.GetString(1580230524);
    }

    protected override IStreamObject[] GetDefinedKeys()
    {
        ValuePair4[] entries = GetEntries();
        ITextCursor[] keys = new ITextCursor[GetEntries().Length];
        for (int i = 0; i < entries.Length; i++)
        {
            keys[i] = entries[i].First().GetEpg();
        }
        // The comparison is culture-invariant and case-sensitive, not ordinal: "a" sorts before
        // "B", whereas ordinal order would put "B" first.
        IComparer<ITextCursor> comparer = new NameComparer();
        Array.Sort(keys, comparer);
        return keys;
    }

    protected override void ValidateEntry(IStreamObject key, IStreamObject value)
    {
        if (key.HasEpg() && value.HasWav())
        {
            return;
        }
        throw new ArgumentException(StringDecoder2.GetString(1581180021));
    }

    protected override ITreeNode2 WrapNode(IChannelState state)
    {
        return PdfObjectFactory.CreateOutline(state);
    }

    private sealed class NameComparer : IComparer<ITextCursor>
    {
        private static StringComparer comparer = StringComparer.Create(CultureInfo.InvariantCulture, false);

        public int Compare(ITextCursor x, ITextCursor y)
        {
            return comparer.Compare(x.ReadLine(), y.ReadLine());
        }
    }
}
