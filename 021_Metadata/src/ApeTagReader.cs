/*
 * Finds an APE tag in a stream and reads or removes its items. HasPackage looks for the 32-byte
 * APETAGEX block in three places. It first checks just before a Lyrics3 tag start, if one is
 * found, or else the last 32 bytes of the stream; failing that, it checks the start of the stream.
 * On a match, CheckPrefix stores the size, item count, flags and item start position in fields.
 * ReadPackage and RemovePackage call HasPackage first and rely on those fields, so they are only
 * meaningful after a successful probe.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Formats.Audio;

internal sealed class ApeTagReader : BinaryStreamBase, ApePackageSource, IBlockSource
{
    /// <summary>
    /// Size field from the last matched block; RemovePackage uses it as the number of bytes to cut.
    /// </summary>
    private uint headerLen;
    private int itemCount;
    /// <summary>
    /// Block-level flags from the last match; bit 0x20000000 decides whether items are taken to
    /// follow the block or to precede it.
    /// </summary>
    private int flags;
    private static readonly System.Text.Encoding Encoding = new System.Text.UTF8Encoding();
    private long packagePos;

    public MetadataType MetadataType
    {
        get { return MetadataType.ApeV2; }
    }

    public bool HasPackage()
    {
        // A positive result is the offset where a Lyrics3 tag starts; the APE block is looked for
        // in the 32 bytes ending there.
        Lyrics3Detector helper = new Lyrics3Detector(this.GetConverter());
        var tagSize = helper.GetTagStart(this.ActiveStream);

        if (tagSize > 0)
        {
            this.ActiveStream.Seek(tagSize - 32, System.IO.SeekOrigin.Begin);
        }
        else
        {
            this.ActiveStream.Seek(-32, System.IO.SeekOrigin.End);
        }

        if (CheckPrefix())
        {
            return true;
        }

        // Falls back to a block at offset 0 when neither end position matched.
        this.ActiveStream.Seek(0, System.IO.SeekOrigin.Begin);
        return CheckPrefix();
    }

    public ApePackage ReadPackage()
    {
        if (!HasPackage())
        {
            return null;
        }

        this.ActiveStream.Seek(packagePos, System.IO.SeekOrigin.Begin);

        var properties = new List<MetadataEntryBase>();
        // Stops early at end of stream, so a count larger than the data yields fewer items rather
        // than a read past the end.
        for (var i = 0; i < itemCount && ActiveStream.Position < ActiveStream.Length; i++)
        {
            var property = ReadMetadataProperty();
            properties.Add(property);
        }

        return new ApePackage(properties.ToArray());
    }

    public void UpdatePackage(ApePackage value)
    {
    }

    public void RemovePackage()
    {
        if (!HasPackage())
        {
            return;
        }

        long start = packagePos;
        uint length = headerLen;

        // flags is an int, so the 0x80000000L test is met through the sign bit. When either bit is
        // set, the cut is widened by 32 bytes before packagePos to take in the block found there.
        if ((flags & 0x80000000L) != 0 || (flags & 0x20000000) != 0)
        {
            start -= 32;
            length += 32;
        }

        this.GetConverter().RemoveRange(this.ActiveStream, start, length);
    }

    private MetadataEntryBase ReadMetadataProperty()
    {
        var valueLen = this.GetConverter().ReadInt32(this.ActiveStream, 4);
        var flags = this.GetConverter().ReadInt32(this.ActiveStream, 4);
        // The length is checked before the key is read; a negative value or one larger than the
        // bytes left throws.
        if (valueLen < 0 || valueLen > ActiveStream.Length - ActiveStream.Position)
        {
            throw new System.IO.InvalidDataException("Invalid APE item length.");
        }
        // capture value as string
        var charList = new List<byte>();
        // The key runs to the first zero byte or to end of stream, and is then lowercased so tag
        // comparisons ignore case.
        while (ActiveStream.Position < ActiveStream.Length)
        {
            var @byte = (byte) ActiveStream.ReadByte();
            if (@byte == 0)
            {
                break;
            }

            charList.Add(@byte);
        }

        var tagBytes = charList.ToArray();
        var tag = this.GetConverter().ReadAsciiString(tagBytes).ToLower(CultureInfo.InvariantCulture);

        var data = this.GetConverter().ReadBytes(ActiveStream, valueLen);
        if (IsBinary(flags))
        {
            return new ApeBinaryProperty(valueLen, flags, tag, data);
        }

        var value = this.GetConverter().DecodeString(data);
        int year;
        // NumberStyles.None accepts digits only, so "2004" becomes a ValueEntry, while " 2004" or
        // "-1" stays a PropertyRecord.
        if (tag == StringTable.GetTagName(-510282935) && int.TryParse(value, NumberStyles.None, CultureInfo.InvariantCulture, out year))
        {
            return new ValueEntry(valueLen, flags, tag, data, year);
        }

        return new PropertyRecord(valueLen, flags, tag, data, value);
    }

    private bool CheckPrefix()
    {
        if (this.GetConverter().ReadString(this.ActiveStream, 8) != "APETAGEX")
        {
            return false;
        }

        var t = this.GetConverter().ReadInt32(this.ActiveStream, 4);
        if (t != 1000 && t != 2000)
        {
            return false;
        }

        headerLen = this.GetConverter().ReadUInt32(this.ActiveStream, 4);
        itemCount = this.GetConverter().ReadInt32(this.ActiveStream, 4);
        flags = this.GetConverter().ReadInt32(this.ActiveStream, 4);
        // The eight reserved bytes must all be zero, so data that only happens to begin with
        // APETAGEX is rejected.
        if (!(IsReadedReserved()))
        {
            return false;
        }

        // With bit 0x20000000 set, items are read right after this 32-byte block; otherwise their
        // start is taken as headerLen bytes back from the end of the block just read.
        if ((flags & 0x20000000) != 0)
        {
            packagePos = ActiveStream.Position;
        }
        else
        {
            packagePos = ActiveStream.Position - headerLen;
        }

        return true;
    }

    private bool IsReadedReserved()
    {
        var reserved = this.GetConverter().ReadBytes(ActiveStream, 8);
        var isZero = true;
        for (var i = 0; i < reserved.Length; i++)
        {
            if (reserved[i] != 0)
            {
                isZero = false;
                break;
            }
        }

        return isZero;
    }

    private bool IsBinary(int value)
    {
        // Shift binds tighter than &, so bits 1-2 are tested: flags 2 gives 1 (binary), while 0
        // gives 0 and 4 gives 2 (both text).
        return (value >> 1 & 3) == 1;
    }
}
