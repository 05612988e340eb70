/*
 * Reads, writes and removes a Lyrics3 tag placed just before the last 128 bytes of a stream. The
 * tag is laid out as LYRICSBEGIN, then fields (3-character name, 5-digit size, value), then a
 * 6-digit size and LYRICS200. CanReadMetadata and ReadTagSize find the footer, and the read,
 * remove and write paths build on them. All text goes through the converter as ISO-8859-1.
 */
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Exceptions;
using GalnoRas.Metadata.Formats.Audio;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

internal sealed class Lyrics3Handler : BinaryStreamBase, IAudioPackageHandler, IBlockSource
{
    public MetadataType GetMetadataType()
    {
        return MetadataType.Lyrics3;
    }

    internal static readonly Encoding DefaultEncoding = Encoding.GetEncoding("iso-8859-1");
    private readonly int footerSize;
    private readonly int headerSize;
    private readonly Lyrics3Detector detector;

    public Lyrics3Handler(Stream data)
        : base(data, DefaultEncoding, ByteOrder.BigEndian)
    {
        this.detector = new Lyrics3Detector(this.GetConverter());
        // 137 is the trailing 128 bytes plus the 9 characters of LYRICS200, so seeking back 137
        // from the end lands on that marker; the footer adds the 6-digit size in front.
        this.headerSize = 137;
        this.footerSize = this.headerSize + 6;
    }

    public bool CanReadMetadata()
    {
        if (!this.detector.Matches(this.ActiveStream))
        {
            return false;
        }

        this.ActiveStream.Seek(-this.headerSize, SeekOrigin.End);
        if (this.GetConverter().ReadString(this.ActiveStream, 9) != "LYRICS200")
        {
            return false;
        }

        return true;
    }

    public LyricsTag ReadMetadata()
    {
        if (!this.CanReadMetadata())
        {
            return null;
        }

        int tagSize = this.ReadTagSize();
        // The size covers LYRICSBEGIN plus all fields, so end minus (143 + tagSize) is where
        // LYRICSBEGIN starts; e.g. tagSize 30 seeks back 173 bytes.
        int offset = this.GetFooterOffset(tagSize);
        this.ActiveStream.Seek(-offset, SeekOrigin.End);
        if (this.GetConverter().ReadString(this.ActiveStream, 11) != "LYRICSBEGIN")
        {
            throw new InvalidOperationException("Could not read Lyrics field 'LYRICSBEGIN' at the begining of the field list");
        }

        // Fields end tagSize - 11 bytes after LYRICSBEGIN, e.g. 19 bytes for tagSize 30; a field
        // starting before that bound is read whole.
        long fieldsMaxPosition = this.ActiveStream.Position + tagSize - 11;
        List<LyricsField> fields = new List<LyricsField>();
        while (this.ActiveStream.Position < fieldsMaxPosition)
        {
            LyricsField field = this.ReadLyricsField(this.ActiveStream, this.GetConverter());
            fields.Add(field);
        }

        return new LyricsTag(fields.ToArray());
    }

    public void WriteLyrics(LyricsTag lyrics)
    {
        this.RemoveMetadata();
        // The trailing 128 bytes are saved, cut off, and written back after the new tag so they
        // stay last.
        if (this.detector.Matches(this.ActiveStream))
        {
            this.ActiveStream.Seek(-128, SeekOrigin.End);
            byte[] tag = new byte[128];
            this.ActiveStream.Read(tag, 0, tag.Length);
            this.ActiveStream.SetLength(this.ActiveStream.Length - tag.Length);
            this.WriteLyricsTag(lyrics);
            this.ActiveStream.Seek(0, SeekOrigin.End);
            this.ActiveStream.Write(tag, 0, tag.Length);
        }
        else
        {
            // Otherwise a new ID3V1Tag is appended after the lyrics through Id3V1Handler.
            this.WriteLyricsTag(lyrics);
            Id3V1Handler id3v1 = new Id3V1Handler(this.ActiveStream);
            id3v1.WriteTag(new ID3V1Tag());
        }
    }

    public void RemoveMetadata()
    {
        if (this.CanReadMetadata())
        {
            int tagSize = this.ReadTagSize();
            long tagOffset = this.ActiveStream.Length - this.GetFooterOffset(tagSize);
            // Removes the tag, its 6-digit size and the 9-character LYRICS200, leaving the
            // trailing 128 bytes.
            this.GetConverter().RemoveRange(this.ActiveStream, tagOffset, (tagSize + 6 + 9));
        }
    }

    internal LyricsField ReadLyricsField(Stream s, BinaryStreamCodec reader)
    {
        string fieldName = reader.ReadString(s, 3);
        // Non-digit size text makes int.Parse throw; a size of zero or less gives an empty value
        // and reads nothing more.
        int fieldSizeFromHeader = int.Parse(reader.ReadString(s, 5), CultureInfo.InvariantCulture);

        int fieldSize;
        string fieldValue;

        if (fieldSizeFromHeader <= 0)
        {
            fieldSize = 0;
            fieldValue = string.Empty;
        }
        else
        {
            fieldSize = fieldSizeFromHeader;
            fieldValue = reader.ReadString(s, fieldSize);
        }

        LyricsField field = new LyricsField(fieldName, fieldValue);
        return field;
    }

    private void WriteLyricsTag(LyricsTag lyrics)
    {
        this.ActiveStream.Seek(0, SeekOrigin.End);
        // The size starts at 11 for LYRICSBEGIN and adds each written field's total length, as
        // ReadMetadata expects.
        int tagSize = "LYRICSBEGIN".Length;
        this.GetConverter().WriteString(this.ActiveStream, "LYRICSBEGIN");
        var fileFieldValue68 = EncodeFieldValue(lyrics.Lyrics);
        LyricsField file = new LyricsField("LYR", fileFieldValue68);
        this.WriteLyricsField(file);
        tagSize += file.GetTotalLength();

        // LYR is always written first from lyrics.Lyrics, so list entries named LYR are skipped to
        // avoid a duplicate.
        foreach (LyricsField field in lyrics.ToList())
        {
            if (string.Compare(field.Name, "LYR", StringComparison.Ordinal) != 0)
            {
                this.WriteLyricsField(field);
                tagSize += field.GetTotalLength();
            }
        }

        if (tagSize > 999999)
        {
            throw new GalnoRasMetadataException(String.Format(ExceptionTexts.LyricsSectionTooLarge, 999999));
        }

        // D6 pads to six digits, e.g. 1234 becomes 001234, the fixed width ReadTagSize parses.
        this.GetConverter().WriteString(this.ActiveStream, tagSize.ToString("D6"));
        this.GetConverter().WriteString(this.ActiveStream, "LYRICS200");
    }

    private int ReadTagSize()
    {
        const int length = 6;
        this.ActiveStream.Seek(-this.footerSize, SeekOrigin.End);
        int tagSize = int.Parse(this.GetConverter().ReadString(this.ActiveStream, length), CultureInfo.InvariantCulture);
        return tagSize;
    }

    private int GetFooterOffset(int tagSize)
    {
        return (this.footerSize + (tagSize));
    }

    private void WriteLyricsField(LyricsField field)
    {
        BinaryStreamCodec writer = this.GetConverter();
        writer.WriteString(this.ActiveStream, field.Name);
        writer.WriteString(this.ActiveStream, field.Size);
        if (field.Data.Length > 0)
        {
            writer.WriteString(this.ActiveStream, field.Data);
        }
    }

    /// <summary>
    /// A value is kept only if every character lies in U+0009 to U+00FF; otherwise the whole value,
    /// like null, becomes empty.
    /// </summary>
    private static string EncodeFieldValue(string value)
    {
        if (value == null)
        {
            return string.Empty;
        }

        if (Regex.IsMatch(value, @"^[\x09-\xff]*$"))
        {
            return value;
        }

        return "";
    }
}
