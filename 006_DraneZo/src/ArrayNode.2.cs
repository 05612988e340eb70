/*
 * An array-valued document node that holds either raw inline bytes or a window (Offset, Length)
 * over a DocumentItem array kept by ValueList3. Cloning, serialization and the layout walk branch
 * on whether inlineData is set. The byte form is copied directly, while the item form is copied
 * item by item through a recursive walk that shares two maps across nested calls and patches
 * repeated references in a final pass. Every constructor except the serialization one sets bsrg to
 * 4.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

[Serializable]
internal sealed class ArrayNode : ValueList3
{
    private byte[] inlineData;

    [SpecialName]
    public override string Kind()
    {
        return StringTable5.Lookup(-845027209);
    }

    private ArrayNode(string sType, DocumentItem[] values, int start, int len, bool isWriteable)
        : base(sType, values, start, len, isWriteable)
    {
        bsrg = 4;
    }

    private ArrayNode(string sType, DocumentItem[] values, int start, int len, bool isWriteable, bool isFinalVersion)
        : base(sType, values, start, len, isWriteable, isFinalVersion)
    {
        bsrg = 4;
    }

    public ArrayNode(int arrayLength, bool isWriteable)
        : base(arrayLength, isWriteable)
    {
        bsrg = 4;
        SetLabel(StringTable5.Lookup(-844778006));
    }

    public ArrayNode(DocumentItem[] values, bool isWriteable)
        : base(values, isWriteable)
    {
        bsrg = 4;
        SetLabel(StringTable5.Lookup(-844778006));
    }

    public ArrayNode(DocumentItem[] values, bool isWriteable, bool isFinalVersion)
        : base(values, isWriteable, isFinalVersion)
    {
        bsrg = 4;
        SetLabel(StringTable5.Lookup(-844778006));
    }

    public ArrayNode(byte[] p_data, bool isWriteable)
        : base(p_data.Length, isWriteable)
    {
        inlineData = p_data;
        bsrg = 4;
        SetLabel(StringTable5.Lookup(-844778006));
    }

    private ArrayNode(byte[] p_data, bool isWriteable, bool isFinalVersion)
        : base(p_data.Length, isWriteable)
    {
        inlineData = p_data;
        bsrg = 4;
        SetLabel(StringTable5.Lookup(-844778006));
        Marked = isFinalVersion;
    }

    /// <summary>
    /// Only the inline bytes are read here, under the same key GetObjectData writes, and this
    /// constructor does not set bsrg.
    /// </summary>
    public ArrayNode(SerializationInfo info, StreamingContext context)
        : base(info, context)
    {
        inlineData = (byte[])info.GetValue(StringTable5.Lookup(-845027225), typeof(byte[]));
    }

    public byte[] GetBytes()
    {
        return inlineData;
    }

    public ArrayNode Slice2(int start, int len)
    {
        // Requires start >= 0 and start + len <= Length, so with Length 5, start 3 and len 2 pass
        // while len 3 throws. The new node reuses Items and passes Signed as its writeable flag.
        if (start < 0 || start + len > Length)
        {
            throw new ArgumentException(StringTable5.Lookup(-845027321) + start.ToString() + StringTable5.Lookup(-844758424) + len.ToString() + StringTable5.Lookup(-845027290) + Length.ToString() + StringTable5.Lookup(-844757322));
        }
        return new ArrayNode(Label, Items, start, len, Signed);
    }

    public override bool Equals(object value)
    {
        // Any ValueList3, which includes every ArrayNode, and any node without inline bytes is
        // compared by the base class.
        if (value is ValueList3 || inlineData == null)
        {
            return base.Equals(value);
        }
        byte[] array = ((ArrayNode)value).inlineData;
        if (inlineData.Length != array.Length)
        {
            return false;
        }
        for (int i = 0; i < inlineData.Length; i++)
        {
            if (inlineData[i] == array[i])
            {
                continue;
            }
            return false;
        }
        return true;
    }

    public override object Clone()
    {
        // The inline branch passes the same byte array, so the clone shares its bytes with this
        // node, whereas DeepClone and CreateLayout copy them.
        if (inlineData != null)
        {
            return new ArrayNode(inlineData, Signed, Marked);
        }
        ArrayNode arrayNode = new ArrayNode(Label, Items, Offset, Length, Signed, Marked);
        if (IsDisabled())
        {
            arrayNode.Disable();
        }
        return arrayNode;
    }

    public override DocumentItem DeepClone()
    {
        ArrayNode arrayNode = null;
        if (inlineData != null)
        {
            byte[] array = new byte[inlineData.Length];
            Array.Copy(inlineData, array, inlineData.Length);
            arrayNode = new ArrayNode(array, Signed, Marked);
        }
        else
        {
            arrayNode = new ArrayNode(ToItemArray(), Signed, Marked);
        }
        if (IsDisabled())
        {
            arrayNode.Disable();
        }
        return arrayNode;
    }

    public override AttributeBase CreateLayout(bool p_clone)
    {
        if (inlineData != null)
        {
            byte[] array = new byte[inlineData.Length];
            Array.Copy(inlineData, array, inlineData.Length);
            ArrayNode arrayNode = new ArrayNode(array, Signed, Marked);
            arrayNode.SetLabel(Label);
            if (IsDisabled())
            {
                arrayNode.Disable();
            }
            return arrayNode;
        }
        // Without inline bytes the layout copy comes from the walk below with empty maps and both
        // flags true, so its patch pass runs.
        return __n400474559d3a4e3c4efee475(new OrderedMap<int, Dictionary<int, List<DocumentItem>>>(), new Dictionary<int, DocumentItem>(), true, true);
    }

    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        base.GetObjectData(info, context);
        info.AddValue(StringTable5.Lookup(-845027225), inlineData, typeof(byte[]));
    }

    public override string Describe()
    {
        return ToString();
    }

    public override string ToString()
    {
        // Builds text from eight parts: a fixed prefix, a marker only when disabled, the label,
        // then Offset and Offset + Length between fixed separators, so Offset 2 with Length 3
        // shows 2 and 5.
        string[] array = new string[8]
        {
            StringTable5.Lookup(-844955915),
            IsDisabled() ? StringTable5.Lookup(-844755688) : string.Empty,
            Label,
            StringTable5.Lookup(-845040785),
            Offset.ToString(),
            StringTable5.Lookup(-844754872),
            (Offset + Length).ToString(),
            StringTable5.Lookup(-845027279)
        };
        return string.Concat(array);
    }

    /// <summary>
    /// seen maps a target's hash code to the hash codes of containers whose slots point to it
    /// again, each with the slot indices as IntegerValue items. visited maps a source hash code to
    /// its finished copy. Only a call with p_final true walks seen afterwards and fills every
    /// recorded slot. Nested calls pass false, so the patch runs after all copies are in visited.
    /// </summary>
    public override AttributeBase __n400474559d3a4e3c4efee475(OrderedMap<int, Dictionary<int, List<DocumentItem>>> seen, Dictionary<int, DocumentItem> visited, bool p_flat = true, bool p_final = true)
    {
        if (inlineData != null)
        {
            return CreateLayout(true);
        }
        int num = Length;
        DocumentItem[] array = new DocumentItem[num];
        // Registering this node first means that a child referring back to it is recorded as a
        // pending slot instead of being walked again.
        if (!seen.ContainsKey(GetHashCode()))
        {
            seen[GetHashCode()] = new Dictionary<int, List<DocumentItem>>();
        }
        for (int i = 0; i < num; i++)
        {
            DocumentItem obj = Items[i];
            if (obj is ILayoutBuilder2)
            {
                ILayoutBuilder2 p_target = (ILayoutBuilder2)obj;
                if (p_target.IsDirty())
                {
                    array[i] = obj;
                    continue;
                }
                // For example, if item 2 is a builder whose hash is already in seen,
                // IntegerValue(2) is filed under seen[itemHash][thisHash] and slot 2 stays null
                // until the final pass fills it with visited[itemHash]. Dirty builders skip this
                // and are placed as the same reference.
                if (seen.ContainsKey(obj.GetHashCode()))
                {
                    if (!seen[obj.GetHashCode()].ContainsKey(GetHashCode()))
                    {
                        seen[obj.GetHashCode()][GetHashCode()] = new List<DocumentItem>();
                    }
                    seen[obj.GetHashCode()][GetHashCode()].Add(new IntegerValue(i));
                }
                else
                {
                    array[i] = p_target.__n400474559d3a4e3c4efee475(seen, visited, true, false);
                }
            }
            else if (obj == null)
            {
                array[i] = null;
            }
            else
            {
                array[i] = obj.Copy();
            }
        }
        // The constructor sets a fixed label, so the SetLabel call after it restores this node's
        // label, and Offset and bsrg are copied across too.
        ArrayNode arrayNode = new ArrayNode(array, Signed);
        arrayNode.Offset = Offset;
        arrayNode.bsrg = bsrg;
        arrayNode.SetLabel(Label);
        if (IsDisabled())
        {
            arrayNode.Disable();
        }
        visited[GetHashCode()] = arrayNode;
        if (p_final)
        {
            foreach (int item in seen.GetKeys())
            {
                Dictionary<int, List<DocumentItem>> dictionary = seen[item];
                foreach (int key in dictionary.Keys)
                {
                    foreach (DocumentItem item2 in dictionary[key])
                    {
                        ILayoutBuilder2 builder = (ILayoutBuilder2)visited[key];
                        // A FontMap container takes the copy by indexing its entries with the
                        // stored IntegerValue, and other builders receive it through MergeNodes.
                        if (builder is FontMap)
                        {
                            ((FontMap)builder).GetEntries()[item2] = visited[item];
                        }
                        else
                        {
                            ((ILayoutBuilder2)visited[key]).MergeNodes(item2, visited[item]);
                        }
                    }
                }
            }
        }
        return arrayNode;
    }
}
