/*
 * Reads CharsetCodes objects, or their CharsetCodes.ojx entries, from a StreamReader or a byte
 * array, and writes one object back using a stored offset list. Every public read first peeks at
 * the first SignatureLength bytes. If jsi.ckka of those bytes equals jsi.ckie, the data is read as
 * a table of several entries, otherwise as a single entry, and the result is an array either way.
 * Stream input read as a table is copied whole into a ByteBuffer, so both kinds of input reach the
 * same table parser.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;

internal sealed class ObjectTableReader
{
    private bool enabled;
    /// <summary>
    /// Number of leading bytes that both HasCollectionSignature overloads peek at.
    /// </summary>
    private static int SignatureLength = 4;
    private List<int> offsets;

    public static ObjectTableReader Create()
    {
        return new ObjectTableReader();
    }

    public void SetEnabled(bool withContext)
    {
        enabled = withContext;
    }

    public bool IsEnabled()
    {
        return enabled;
    }

    public CharsetCodes[] ReadObjects(StreamReader fileReader)
    {
        if (HasCollectionSignature(fileReader))
        {
            return ReadAllObjects(fileReader);
        }

        return new CharsetCodes[]
        {
            ReadSingleObject(fileReader)
        };
    }

    public CharsetCodes.ojx[] ReadObjectTable(StreamReader reader)
    {
        if (HasCollectionSignature(reader))
        {
            return ReadAllEntries(reader);
        }

        return new CharsetCodes.ojx[]
        {
            ReadSingleEntry(reader)
        };
    }

    private CharsetCodes ReadSingleObject(StreamReader fontFileReader)
    {
        return ReadSingleEntry(fontFileReader).duki();
    }

    private CharsetCodes[] ReadAllObjects(StreamReader fontFileReader)
    {
        var l = ReadAllEntries(fontFileReader);
        var ret = new CharsetCodes[l.Length];
        for (int i = 0; i < ret.Length; i++)
        {
            ret[i] = l[i].duki();
        }

        return ret;
    }

    private CharsetCodes.ojx ReadSingleEntry(StreamReader fontFileReader)
    {
        // For stream input, a single entry is refused with an IOException while the reader is
        // enabled.
        if (IsEnabled())
        {
            throw new IOException(StringTable5.Lookup(-844768416));
        }
        var ret = CharsetCodes.ojx.dukf(this, fontFileReader);
        return ret;
    }

    private CharsetCodes.ojx[] ReadAllEntries(StreamReader fontFileReader)
    {
        // The buffer is sized to the full length of the underlying stream and filled from the
        // reader before the byte-based parser runs.
        var bFETypefaceBuffer = ByteBuffer.befc((int)fontFileReader.BaseStream.Length);
        bFETypefaceBuffer.befr(fontFileReader);
        return ReadAllEntries(bFETypefaceBuffer);
    }

    private static bool HasCollectionSignature(StreamReader fontFileReader)
    {
        var cffFontSignature = new byte[SignatureLength];
        fontFileReader.BaseStream.Read(cffFontSignature, 0, cffFontSignature.Length);
        // Rewinds the stream by the bytes just read, so the single- or multi-entry reader that
        // follows starts at the same position.
        fontFileReader.BaseStream.Position -= SignatureLength;

        var v = jsi.ckka(cffFontSignature);
        return jsi.ckie == v;
    }

    public CharsetCodes[] ReadObjects(byte[] fontFileBytes)
    {
        var fontFileReader = ByteBuffer.befc(fontFileBytes);

        if (HasCollectionSignature(fontFileReader))
        {
            return ReadAllObjects(fontFileReader);
        }

        return new CharsetCodes[]
        {
            ReadSingleObject(fontFileReader)
        };
    }

    public CharsetCodes.ojx[] ReadObjectTable(byte[] reader)
    {
        var fontFileReader = ByteBuffer.befc(reader);

        if (HasCollectionSignature(fontFileReader))
        {
            return ReadAllEntries(fontFileReader);
        }

        return new CharsetCodes.ojx[]
        {
            ReadSingleEntry(fontFileReader, 0)
        };
    }

    private CharsetCodes ReadSingleObject(ByteBuffer fontFileReader)
    {
        return ReadSingleEntry(fontFileReader, 0).duki();
    }

    private CharsetCodes[] ReadAllObjects(ByteBuffer fontFileReader)
    {
        var l = ReadAllEntries(fontFileReader);
        var ret = new CharsetCodes[l.Length];
        for (int i = 0; i < ret.Length; i++)
        {
            ret[i] = l[i].duki();
        }

        return ret;
    }

    private CharsetCodes.ojx ReadSingleEntry(ByteBuffer dataBuffer, int offset)
    {
        IsEnabled();
        var ret = CharsetCodes.ojx.dukf(this, dataBuffer, offset);
        return ret;
    }

    private CharsetCodes.ojx[] ReadAllEntries(ByteBuffer fontFileReader)
    {
        fontFileReader.goxu(0);
        fontFileReader.goxx(4);
        // Layout read here: an entry count at byte 8, then one 4-byte offset per entry starting at
        // byte 12. Example: with a count of 3, offsets are read at 12, 16 and 20, and each entry
        // is parsed starting at the offset read.
        var fontCount = fontFileReader.goxu(8);
        var font_offsets = new List<CharsetCodes.ojx>();
        var offset = 12;
        for (var i = 0; i < fontCount; i++)
        {
            var font_offset = fontFileReader.goxu(offset);
            font_offsets.Add(ReadSingleEntry(fontFileReader, font_offset));
            offset += 4;
        }

        return font_offsets.ToArray();
    }

    private static bool HasCollectionSignature(ElementCursor fontFileReader)
    {
        var cffFontSignature = new byte[SignatureLength];
        fontFileReader.goxo(0, cffFontSignature, 0, cffFontSignature.Length);

        var v = jsi.ckka(cffFontSignature);
        return jsi.ckie == v;
    }

    public void WriteObject(CharsetCodes canon, StreamWriter sw)
    {
        canon.dujp(sw, offsets);
    }

    public void SetOffsets(List<int> gIDsToRepresent)
    {
        // Stores a copy, so later changes to the caller's list do not affect what WriteObject
        // passes to dujp; until this is called, offsets is null.
        offsets = new List<int>(gIDsToRepresent);
    }

    public CharsetCodes.ojx CreateEntry()
    {
        return CharsetCodes.ojx.dukf(this);
    }
}
