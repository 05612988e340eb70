/*
 * Decodes a BER-encoded byte buffer into a tree of TreeNode3 elements. ReadAllElements starts
 * Deserialize over the whole stream, and Deserialize reads each element's tag and length, copies
 * its content bytes, and then either recurses for constructed types or calls a reader for
 * primitive values. The recursion passes each new container down as the parent of its children.
 * All readers advance the one shared MemoryStream, and each level ends by seeking to the end of
 * its declared length, so the parent loop resumes at the next sibling.
 */
using GalnoRas.Metadata.Exceptions;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

internal sealed class BerDecoder
{
    /// <summary>
    /// The stream wraps this same array, so _stream.Position is also a valid index into _data;
    /// Deserialize relies on that when copying raw bytes.
    /// </summary>
    private readonly byte[] _data;
    private readonly Stream _stream;

    public BerDecoder(byte[] data)
    {
        _data = data;
        _stream = new MemoryStream(data);
    }

    public TreeNode3[] ReadAllElements()
    {
        return Deserialize((ulong)_stream.Length, null);
    }

    /// <summary>
    /// Reads fixed-width fields: the year (2 digits for UTCTime, 4 for GeneralizedTime), then
    /// month, day, hour, minute and second, then 'Z' or a signed offset. A field that fails to
    /// parse stays 0.
    /// </summary>
    private static DateTime ParseDateTime(string s, bool generalizedTime)
    {
        int lengthLengthLength = 2;
        if (generalizedTime)
        {
            lengthLengthLength = 4;
        }

        int year, month, day, hour, minute = 0, second = 0, hourOffset = 0, minuteOffset = 0;

        int.TryParse(s.Substring(0, lengthLengthLength), out year);
        int.TryParse(s.Substring(lengthLengthLength, 2), out month);
        int.TryParse(s.Substring(lengthLengthLength + 2, 2), out day);
        int.TryParse(s.Substring(lengthLengthLength + 4, 2), out hour);

        if (!s.Contains("-"))
        {
            int.TryParse(s.Substring(lengthLengthLength + 6, 2), out minute);
            int.TryParse(s.Substring(lengthLengthLength + 8, 2), out second);
            if (s[lengthLengthLength + 10] != 'Z')
            {
                // The offset is read as a 3-character signed hour ("+05") and a 2-digit minute
                // ("30"); both are subtracted below, so 12:00 with +0530 becomes 06:30 UTC.
                int.TryParse(s.Substring(lengthLengthLength + 10, 3), out hourOffset);
                int.TryParse(s.Substring(lengthLengthLength + 13, 2), out minuteOffset);
            }
        }

        // Two-digit years 50–99 become 1950–1999 and 00–49 become 2000–2049; for example, 49 gives
        // 2049.
        if (!generalizedTime)
            year += year >= 50 ? 1900 : 2000;

        DateTime result = new DateTime(year, month, day, hour, minute, second, DateTimeKind.Utc);
        if (hourOffset != 0 || minuteOffset != 0)
        {
            result = result.AddHours(-hourOffset);
            result = result.AddMinutes(-minuteOffset);
        }
        return result;
    }

    // -----------------------------------------------
    // InternalDeserialize:
    // -----------------------------------------------

    private TreeNode3[] Deserialize(ulong length, TreeNode3 parent)
    {
        // Kept so that the final seek can land exactly at startOffset + length, whatever the value
        // readers consumed.
        long startOffset = _stream.Position;

        ulong offset = 0;
        var resultParts = new List<TreeNode3>();

        while (_stream.Position < _stream.Length && offset < length)
        {
            long elementStart = _stream.Position;
            int tag = ReadTag();
            ulong partLength = ReadLength();
            // Rejects a declared length larger than the bytes left, before the buffer below is
            // allocated.
            if (partLength > (ulong)(_stream.Length - _stream.Position))
            {
                throw new InvalidFormatException("Invalid length.");
            }
            // Counts header plus content bytes against the parent's length; a 1-byte tag, a 1-byte
            // length and 5 content bytes add 7.
            offset += (ulong)(_stream.Position - elementStart) + partLength;

            byte[] partFull = new byte[partLength];
            // Copies the content bytes only, without tag and length, and leaves the stream
            // position unchanged, so the readers below still start at the content.
            Buffer.BlockCopy(_data, (int)_stream.Position, partFull, 0, partFull.Length);

            TreeNode3 part = null;

            var type = (ElementTag)tag;
            switch (type)
            {
                // -----------------------------------------------
                // Structure:
                case ElementTag.Sequence:
                    {
                        // The container is created before recursing so that its children can
                        // receive it as their parent.
                        var temp = new Asn1Pair();
                        temp.AddRange(Deserialize(partLength, temp));
                        part = temp;
                        break;
                    }

                case ElementTag.Set:
                    {
                        var temp = new Asn1Sequence();
                        temp.AddRange(Deserialize(partLength, temp));
                        part = temp;
                        break;
                    }

                // -----------------------------------------------
                // Values:
                case ElementTag.Boolean:
                    part = ReadBoolean();
                    break;

                case ElementTag.Integer:
                    part = ReadInteger(partLength);
                    break;

                case ElementTag.ObjectIdentifier:
                    {
                        var temp = new ObjectIdentifierElement();
                        temp.SetValue(ReadObjectIdentifier(partLength));
                        part = temp;
                        break;
                    }

                case ElementTag.Null:
                    part = new LabelProvider();
                    break;

                case ElementTag.OctetString:
                    part = ReadOctetString(partLength);
                    break;

                case ElementTag.UtcTime:
                    part = ReadUtcOrGeneralizedTime(partLength, false);
                    break;

                case ElementTag.GeneralizedTime:
                    part = ReadUtcOrGeneralizedTime(partLength, true);
                    break;

                // value types:
                case ElementTag.UniversalString:
                    part = ReadString(Encoding.UTF32, partLength);
                    break;

                case ElementTag.BmpString:
                    part = ReadString(Encoding.Unicode, partLength);
                    break;

                case ElementTag.BitString:
                case ElementTag.Utf8String:
                case ElementTag.NumericString:
                case ElementTag.PrintableString:
                case ElementTag.GraphicString:
                case ElementTag.VisibleString:
                case ElementTag.GeneralString:
                case ElementTag.CharacterString:
                    part = ReadString(Encoding.UTF8, partLength);
                    break;

                // -----------------------------------------------
                // Other:
                case ElementTag.Eoc:
                    throw new InvalidFormatException("Reached unsupported Eoc tag.");

                default:
                    // implicitly tagged types:
                    if ((tag & 0x20) > 0)
                    {
                        var temp = new Asn1Set();
                        temp.SetTag(tag);
                        temp.AddRange(Deserialize(partLength, temp));
                        part = temp;
                    }
                    break;
            }

            if (part != null)
            {
                part.SetRawData(partFull);
                part.SetParent(parent);

                resultParts.Add(part);
            }
            else
            {
                // The content was not consumed for a skipped element, so the stream jumps over it
                // here.
                _stream.Seek((long)partLength, SeekOrigin.Current);
            }
        }

        // Relative seek to startOffset + length. It moves the position to the end of this level
        // even if a reader read fewer or more bytes than declared.
        _stream.Seek(startOffset + (long)length - _stream.Position, SeekOrigin.Current);

        return resultParts.ToArray();
    }

    private BooleanFormatter ReadBoolean()
    {
        var result = new BooleanFormatter();
        // Any nonzero content byte is taken as true; ReadByte's -1 at end of stream gives false.
        result.SetValue(_stream.ReadByte() > 0);
        return result;
    }

    private DateElement ReadUtcOrGeneralizedTime(ulong length, bool generalizedTime)
    {
        DateTime time = ParseDateTime(ReadOctetString(Encoding.UTF8, length), generalizedTime);
        var result = new DateElement();
        result.SetValue(time);
        return result;
    }

    private ByteArrayValue ReadOctetString(ulong length)
    {
        var value = new byte[length];
        _stream.Read(value, 0, value.Length);
        var result = new ByteArrayValue();
        result.SetValue(value);
        return result;
    }

    private string ReadOctetString(Encoding encoding, ulong length)
    {
        var value = new byte[length];
        _stream.Read(value, 0, (int)length);
        return encoding.GetString(value);
    }

    private TextElement ReadString(Encoding encoding, ulong length)
    {
        var result = new TextElement();
        result.SetValue(ReadOctetString(encoding, length));
        return result;
    }

    private ByteArrayValue2 ReadInteger(ulong length)
    {
        byte[] value = new byte[length];
        _stream.Read(value, 0, value.Length);
        var result = new ByteArrayValue2();
        result.SetValue(value);
        return result;
    }

    /// <summary>
    /// Decodes base-128 subidentifiers, where a set high bit marks a continuation octet. The first
    /// subidentifier packs 40*X+Y, so bytes 2A 86 48 give 42 -&gt; "1.2", then (6&lt;&lt;7)|72 =
    /// 840, giving "1.2.840".
    /// </summary>
    private string ReadObjectIdentifier(ulong length)
    {
        var builder = new StringBuilder();
        ulong value = 0;
        int maxReadLengthCounter = 0;
        ulong position = 0;

        bool first = true;
        do
        {
            // Allows at most nine octets (63 bits) per subidentifier, so the accumulated value
            // fits in the ulong.
            if (maxReadLengthCounter > 57)
            {
                throw new InvalidFormatException("Invalid value.");
            }

            var octet = _stream.ReadByte();
            value <<= 7;
            value |= (byte)(octet & 0x7F);
            position++;

            if ((octet & 0x80) == 0)
            {
                if (first)
                {
                    uint subid;
                    // Values below 40 give arc 0, 40–79 give arc 1, and 80 and above give arc 2
                    // with the whole remainder; 100 gives "2.20".
                    if (value < 80)
                    {
                        subid = value < 40 ? 0u : 1u;
                    }
                    else
                    {
                        subid = 2;
                    }

                    ulong subsub = value - subid * 40;
                    builder.Append(subid.ToString());
                    builder.Append('.');
                    builder.Append(subsub.ToString());
                    first = false;
                }
                else
                {
                    builder.Append('.');
                    builder.Append(value.ToString());
                }
                value = 0;
                maxReadLengthCounter = 0;
            }
            else
            {
                maxReadLengthCounter += 7;
            }
        } while (position < length);

        // A nonzero leftover value means the content ended inside a subidentifier, and this is
        // marked with ".--".
        if (value != 0)
        {
            builder.Append(".--");
        }

        return builder.ToString();
    }

    // -----------------------------------------------
    // ReadTag&Length:
    // -----------------------------------------------
    private int ReadTag()
    {
        // A single octet is taken as the whole tag, with its class and constructed bits included,
        // which is why the default case can test 0x20 directly.
        return _stream.ReadByte();
    }

    private ulong ReadLength()
    {
        // In the short form (0x00–0x7F) the byte is the length itself. In the long form the low 7
        // bits give how many length bytes follow, and ValueConverter.BytesToULong converts them;
        // 0x80, the indefinite form, is rejected.
        int length = _stream.ReadByte();
        if (length <= 0x7F)
        {
            return (byte)length;
        }

        if (length == 0x80) // indefinite
        {
            throw new InvalidFormatException("Unsupported length octet.");
        }

        int count = length & 0x7F;
        byte[] lengthBuffer = new byte[count];
        _stream.Read(lengthBuffer, 0, count);
        return ValueConverter.BytesToULong(lengthBuffer);
    }
}
