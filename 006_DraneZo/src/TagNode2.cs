/*
 * Builds and reads a tree of tagged byte nodes, plus two static scanners over raw bytes. FindData
 * searches depth first for the first descendant whose tag equals a key. BuildTree walks down to
 * nodes tagged CodeTables3.Table12Bytes and turns each of their children into a FontMapping keyed
 * by that child's tag. SplitPath and ParseDictionaries work directly on byte arrays, collecting
 * slash-prefixed names and the keys and values between "<<" and ">>". Tag comparisons go through
 * ByteReader2.cpmf.
 */
using System;
using System.Collections.Generic;
using System.Text;

internal sealed class TagNode2
{
    public TagNode2 parent;

    public List<TagNode2> children;

    public byte[] tag;

    public byte[] data;

    public object payload;

    public TagNode2()
    {
        // A capacity of 12 only reserves room; a node can hold any number of children.
        children = new List<TagNode2>(12);
    }

    public void AddChild(TagNode2 child)
    {
        // Setting parent here keeps the links consistent, but a child added to two nodes points
        // only to the last one.
        child.parent = this;
        children.Add(child);
    }

    public byte[] FindData(byte[] key)
    {
        byte[] array;
        // The found flag is dropped, so null means either no match or a match whose data is null.
        TryFindData(this, key, out array);
        return array;
    }

    private bool TryFindData(TagNode2 node, byte[] key, out byte[] result)
    {
        for (int i = 0; i < node.children.Count; i++)
        {
            TagNode2 child = node.children[i];
            // The starting node is never compared itself. Each child is tested before its own
            // subtree, so the first match in pre-order wins.
            if (ByteReader2.cpmf(child.tag, key))
            {
                result = child.data;
                return true;
            }
            if (TryFindData(child, key, out result))
            {
                return true;
            }
        }
        result = null;
        return false;
    }

    public NamedItemMap BuildTree(Dictionary<ObjectReference, Pair5<long>> references)
    {
        NamedItemMap result = new NamedItemMap();
        CollectMappings(this, ref result, references);
        return result;
    }

    private void CollectMappings(TagNode2 node, ref NamedItemMap map, Dictionary<ObjectReference, Pair5<long>> references)
    {
        // Once a Table12Bytes node is found, its subtree is handled here and not searched for
        // nested Table12Bytes nodes.
        if (ByteReader2.cpmf(node.tag, CodeTables3.Table12Bytes))
        {
            for (int i = 0; i < node.children.Count; i++)
            {
                TagNode2 entry = node.children[i];
                FontMapping mapping = new FontMapping();
                for (int j = 0; j < entry.children.Count; j++)
                {
                    TagNode2 child = entry.children[j];
                    if (ByteReader2.cpmf(child.tag, CodeTables3.ebde))
                    {
                        // Without data of its own, the values come from this child's children. A
                        // Table16Bytes child sets SecondaryName and a Table14Bytes child is parsed
                        // into entries.
                        if (child.data == null)
                        {
                            for (int k = 0; k < child.children.Count; k++)
                            {
                                TagNode2 grandChild = child.children[k];
                                if (ByteReader2.cpmf(grandChild.tag, CodeTables3.Table16Bytes))
                                {
                                    mapping.SecondaryName = Encoding.ASCII.GetString(grandChild.data);
                                }
                                else if (ByteReader2.cpmf(grandChild.tag, CodeTables3.Table14Bytes))
                                {
                                    mapping.ParseEntries(new ContentStreamReader(grandChild.data, null));
                                }
                            }
                        }
                        else
                        {
                            mapping.SecondaryName = Encoding.ASCII.GetString(child.data);
                        }
                    }
                    else if (ByteReader2.cpmf(child.tag, CodeTables3.ebec))
                    {
                        // payload must hold a byte array for this tag, or the cast throws
                        // InvalidCastException.
                        byte[] data = (byte[])child.payload;
                        mapping.Metrics = new ToUnicodeMap(data, false);
                    }
                    else
                    {
                        if (!ByteReader2.cpmf(child.tag, CodeTables3.ebee))
                        {
                            continue;
                        }
                        string text = Encoding.ASCII.GetString(child.data);
                        // The filter names map to CMapKind values: DCTDecode gives 1, JPXDecode 2,
                        // CCITTFaxDecode 3 and JBIG2Decode 4. Any other name throws.
                        if (!(text == "DCTDecode"))
                        {
                            if (text == "JPXDecode")
                            {
                                mapping.Encoding = (CMapKind)2;
                                continue;
                            }
                            if (text == "CCITTFaxDecode")
                            {
                                mapping.Encoding = (CMapKind)3;
                                continue;
                            }
                            if (text == "JBIG2Decode")
                            {
                                mapping.Encoding = (CMapKind)4;
                                continue;
                            }
                            throw new Exception();
                        }
                        mapping.Encoding = (CMapKind)1;
                    }
                }
                string text2 = Encoding.ASCII.GetString(entry.tag);
                // When two entries share a tag, the first mapping is kept and later ones are
                // dropped.
                if (!map.ContainsKey(text2))
                {
                    map.Add(text2, mapping);
                }
            }
            return;
        }
        for (int l = 0; l < node.children.Count; l++)
        {
            CollectMappings(node.children[l], ref map, references);
        }
    }

    public static string[] SplitPath(byte[] source)
    {
        List<string> list = new List<string>();
        int num = source.Length;
        for (int i = 0; i < num; i++)
        {
            // Byte 47 is '/', which starts a name; all other bytes are passed over.
            if (source[i] != 47)
            {
                continue;
            }
            int start = i;
            int next;
            do
            {
                next = i + 1;
                i = next;
            }
            while (next < num && !ByteTextHelpers.IsDelimiter(source[i]));
            list.Add(ByteTextHelpers.DecodeAscii(source, start, i));
            // Stepping back makes the loop increment land on the byte that stopped the scan, so
            // the next pass examines it again.
            i--;
        }
        return list.ToArray();
    }

    public static Dictionary<string, string>[] ParseDictionaries(byte[] source)
    {
        List<Dictionary<string, string>> list = new List<Dictionary<string, string>>();
        Dictionary<string, string> dictionary = null;
        string text = null;
        for (int num = 0; num < source.Length; num++)
        {
            // "<<" opens a fresh dictionary and replaces any unfinished one. ">>" stores the
            // current dictionary and skips its second '>'.
            if (source[num] == 60 && source[num + 1] == 60)
            {
                dictionary = new Dictionary<string, string>();
                continue;
            }
            if (source[num] == 62 && source[num + 1] == 62)
            {
                list.Add(dictionary);
                num++;
                continue;
            }
            char c = (char)source[num];
            if (c == '/')
            {
                string text2 = ByteTextHelpers.ReadName(source, num);
                if (text != null)
                {
                    // Names alternate roles. With no pending key a name becomes the key; otherwise
                    // it becomes that key's value, as in /Type /Font.
                    dictionary.Add(text, text2);
                    text = null;
                }
                else
                {
                    text = text2;
                }
                // Moves past the name by its length, and the loop increment supplies the final
                // step.
                num += text2.Length - 1;
                continue;
            }
            if (ByteTextHelpers.IsAsciiDigit(source[num]))
            {
                ObjectReference reference;
                int referenceLength;
                // Indirect references are skipped entirely, together with their pending key; the
                // out value is the offset of the closing R, which the loop increment steps past.
                if (new ContentStreamReader(source, null).TryParseReference(num, out reference, out referenceLength))
                {
                    num = referenceLength;
                    text = null;
                    continue;
                }
                int num2 = num;
                while (ByteTextHelpers.IsAsciiDigit(source[num]))
                {
                    num++;
                }
                // A plain digit run such as 612 in /Width 612 becomes the pending key's value.
                // num-- lets the loop resume on the first non-digit.
                string text3 = ByteTextHelpers.DecodeAscii(source, num2, num);
                num--;
                dictionary.Add(text, text3);
                text = null;
                continue;
            }
            // Every other byte is skipped unless the bytes at num spell "null".
            if (c == '-' || c == '+' || c == '.' || c != 'n' || source[num + 1] != 117 || source[num + 2] != 108 || source[num + 3] != 108)
            {
                continue;
            }
            if (text != null)
            {
                dictionary.Add(text, null);
                text = null;
            }
            else
            {
                // A null with no pending key is added to the result as a null entry.
                list.Add(null);
            }
            // Skips the remaining "ull" bytes.
            num += 3;
        }
        return list.ToArray();
    }
}
