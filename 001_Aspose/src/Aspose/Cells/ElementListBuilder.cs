/*
 * Collects EncodedBlock elements in insertion order and turns them into a PropertyCollection3.
 * Each Add method wraps one value in a specific record type, together with the boolean passed as
 * c, and appends it. A builder can also start from an existing collection, have elements removed
 * or searched by RecordType, and then be snapshotted with ToElementArray. Duplicates are kept, and
 * the only checks are the null checks in AddText and AddBytes.
 */
using System;
using System.Collections.Generic;

namespace Aspose.Cells;

internal sealed class ElementListBuilder
{
    /// <summary>
    /// ToElementArray copies this list into a new array, so adding or removing elements afterwards
    /// does not change a collection that was already built.
    /// </summary>
    private readonly List<EncodedBlock> elements = new List<EncodedBlock>();

    public ElementListBuilder()
    {
    }

    /// <summary>
    /// A null collection gives an empty builder. Otherwise the first GetCount() items of the
    /// internal array are appended in order, so that array must hold at least that many.
    /// </summary>
    public ElementListBuilder(PropertyCollection3 c)
    {
        if (c != null)
        {
            EncodedBlock[] array = c.GetItemsInternal();
            for (int i = 0; i != c.GetCount(); i++)
            {
                elements.Add(array[i]);
            }
        }
    }

    public void AddBoolPair(bool c, bool e)
    {
        elements.Add(new BoolRecord(c, e));
    }

    public void AddReversedBoolPair(bool c, bool e)
    {
        elements.Add(new BoolBytesRecord(c, e));
    }

    public void AddByte(bool c, byte e)
    {
        elements.Add(new FlagByteString(c, e));
    }

    public void AddIntPair(bool c, int e, int g)
    {
        elements.Add(new TwoByteValue(c, e, g));
    }

    public void AddLong(bool c, long e)
    {
        elements.Add(new UIntRecord(c, e));
    }

    public void AddLongFlag(bool c, long e)
    {
        elements.Add(new FourByteRecord(c, e));
    }

    public void AddDate(bool c, DateTime e)
    {
        elements.Add(new DateTimeField(c, e));
    }

    /// <summary>
    /// The four int-array methods build the same IntArrayValues type. They differ only in the
    /// RecordType tag, which HasElementOfKind and FindElementsOfKind can later match on.
    /// </summary>
    public void AddIntArray(bool c, int[] e)
    {
        elements.Add(new IntArrayValues((RecordType)21, c, e));
    }

    public void AddIntArrayAlt(bool c, int[] e)
    {
        elements.Add(new IntArrayValues((RecordType)11, c, e));
    }

    public void AddIntArrayWide(bool c, int[] e)
    {
        elements.Add(new IntArrayValues((RecordType)22, c, e));
    }

    public void AddIntArrayTagged(bool c, int[] e)
    {
        elements.Add(new IntArrayValues((RecordType)39, c, e));
    }

    public void AddString(bool c, string e)
    {
        elements.Add(new TextPayload(c, e));
    }

    public void AddInt(bool c, int e)
    {
        elements.Add(new BoolIntValueElement(c, e));
    }

    public void AddStringSimple(bool c, string e)
    {
        AddText(c, e);
    }

    /// <summary>
    /// Unlike AddString, this rejects a null string with ArgumentNullException before anything is
    /// appended. AddStringSimple goes through the same check.
    /// </summary>
    public void AddText(bool c, string e)
    {
        if (e == null)
        {
            throw new ArgumentNullException(StringTable.xjd(-301789915));
        }

        elements.Add(new BoolTextElement(c, e));
    }

    /// <summary>
    /// A null array is rejected here. AddFromSource also ends up here, so a null from wlj() throws
    /// too.
    /// </summary>
    public void AddBytes(bool c, byte[] e)
    {
        if (e == null)
        {
            throw new ArgumentNullException(StringTable.xjd(-301789934));
        }

        elements.Add(new BoolTextElement(c, false, e));
    }

    public void AddSignedBlob(bool c, SignedBlob e)
    {
        AddTrimmedBlob(c, e);
    }

    /// <summary>
    /// Keeps the tail of e.azjf() and drops two leading bytes, or three when length minus 1 exceeds
    /// 256. For example, 10 bytes give 8 bytes copied from index 2, and 258 bytes (257 &gt; 256)
    /// give 255 bytes copied from index 3. A one-byte input makes the new length negative, which
    /// throws.
    /// </summary>
    public void AddTrimmedBlob(bool c, SignedBlob e)
    {
        byte[] array = e.azjf();
        byte[] array2;
        if (array.Length - 1 > 256)
        {
            array2 = new byte[array.Length - 3];
        }
        else
        {
            array2 = new byte[array.Length - 2];
        }

        Array.Copy(array, array.Length - array2.Length, array2, 0, array2.Length);
        elements.Add(new BoolTrimmedBlobElement(c, false, array2));
    }

    public void AddBoolOnly(bool c, bool e)
    {
        elements.Add(new FlagRecord2(c, e));
    }

    public void AddTwoStrings(bool c, bool e, string g, string i)
    {
        AddTwoStringsFlagged(c, e, g, i);
    }

    public void AddTwoStringsFlagged(bool c, bool e, string g, string i)
    {
        elements.Add(new ContentPayload(c, e, g, i));
    }

    public void AddTypedString(bool c, ValueTypeTag e, string g)
    {
        elements.Add(new TextToken(c, e, g));
    }

    public void AddBinaryTagged(bool c, BinaryKindTag e, byte[] g)
    {
        AddBinaryTaggedFixed(c, e, g);
    }

    /// <summary>
    /// Every element added this way gets the fixed flag byte 128 next to the caller's kind tag.
    /// </summary>
    public void AddBinaryTaggedFixed(bool c, BinaryKindTag e, byte[] g)
    {
        elements.Add(new PrefixedDataRecord(c, (FlagByte)(byte)128, e, g));
    }

    public void AddLongAlt(bool c, long e)
    {
        elements.Add(new IntegerRecord2(c, e));
    }

    public void AddIntRangeBytes(bool c, int e, int g, byte[] i)
    {
        elements.Add(new PrefixedRecord(c, e, g, i));
    }

    public void AddFromSource(bool c, ValueSource e)
    {
        AddBytes(c, e.wlj());
    }

    public void AddRange(bool c, RangeSpec e)
    {
        elements.Add(new TypedPayload(c, e.apqu(), e.apqz()));
    }

    public void AddRangeFlagged(bool c, RangeSpec e)
    {
        elements.Add(new ByteBlockRecord2(c, e.apqu(), e.apqz()));
    }

    public void AddElement(EncodedBlock c)
    {
        elements.Add(c);
    }

    /// <summary>
    /// Removes only the first element equal to c, and returns false when there is none.
    /// </summary>
    public bool RemoveElement(EncodedBlock c)
    {
        return elements.Remove(c);
    }

    public bool HasElementOfKind(RecordType c)
    {
        // True as soon as any element's cavf() equals c.
        return elements.Find((EncodedBlock element) => element.cavf() == c) != null;
    }

    public EncodedBlock[] FindElementsOfKind(RecordType c)
    {
        // Returns a new array in list order, which is empty when nothing matches.
        return elements.FindAll((EncodedBlock element) => element.cavf() == c).ToArray();
    }

    public PropertyCollection3 ToElementArray()
    {
        return new PropertyCollection3(elements.ToArray());
    }
}
