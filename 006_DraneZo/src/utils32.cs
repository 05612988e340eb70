/*
 * Builds ASN.1 DER nodes, checks a four-number range array against bytes in a data stream, and
 * holds a few small value and configuration types that share no state with one another. DerHelper
 * wraps byte arrays and integers in SEQUENCE, SET, OCTET STRING and INTEGER nodes, joins the
 * encodings of a node's first two children, and reads the text content of one context tag.
 * SignatureChecker reads the range array from a settings collection, locates key patterns and a
 * bracketed array in the stream by byte-by-byte searches, and accepts only when the bracketed text
 * parses to the same numbers. ScaledImageElement fills in a missing width or height from the
 * image's own size before adding its single image child.
 */
using System;
using System.Drawing;
using System.Security.Cryptography.X509Certificates;

internal static class DerHelper
{
    /// <summary>
    /// DER tag byte 0x30, a constructed SEQUENCE.
    /// </summary>
    private const byte SequenceTag = 48;

    /// <summary>
    /// DER tag byte 0x31, a constructed SET.
    /// </summary>
    private const byte SetTag = 49;

    /// <summary>
    /// DER tag byte 0x04, a primitive OCTET STRING.
    /// </summary>
    private const byte OctetStringTag = 4;

    /// <summary>
    /// 134 is 0x86, a context-specific primitive tag with number 6. It is compared against GetTag
    /// in TryReadAscii, so it is kept as an int.
    /// </summary>
    private const int UriTag = 134;

    /// <summary>
    /// Joins the full DER encodings of children 0 and 1 back to back, without an outer header, and
    /// ignores any later children. For example, if child 0 encodes to 5 bytes and child 1 to 7
    /// bytes, the result has 12 bytes with child 1 starting at offset 5. The node needs at least
    /// two children for the indexing to work.
    /// </summary>
    internal static byte[] Concatenate(Asn1Node sequence)
    {
        byte[] result = new byte[sequence[0].ToDer().Length + sequence[1].ToDer().Length];
        Array.Copy(sequence[0].ToDer(), 0, result, 0, sequence[0].ToDer().Length);
        Array.Copy(sequence[1].ToDer(), 0, result, sequence[0].ToDer().Length, sequence[1].ToDer().Length);
        return result;
    }

    /// <summary>
    /// Same join as the overload above, but first parses the raw bytes into a node so that its
    /// first two children can be read.
    /// </summary>
    internal static byte[] Concatenate(byte[] data)
    {
        Asn1Node sequence = new Asn1Node(data);
        byte[] result = new byte[sequence[0].ToDer().Length + sequence[1].ToDer().Length];
        Array.Copy(sequence[0].ToDer(), 0, result, 0, sequence[0].ToDer().Length);
        Array.Copy(sequence[1].ToDer(), 0, result, sequence[0].ToDer().Length, sequence[1].ToDer().Length);
        return result;
    }

    /// <summary>
    /// Puts the given node inside a new node with tag 4 (OCTET STRING).
    /// </summary>
    internal static Asn1Node WrapOctetString(Asn1Node sequence)
    {
        byte tag = OctetStringTag;
        return new Asn1Node(tag, sequence);
    }

    /// <summary>
    /// Uses the raw bytes as the content of a new node with tag 4.
    /// </summary>
    internal static Asn1Node WrapOctetString(byte[] data)
    {
        byte tag = OctetStringTag;
        return new Asn1Node(tag, data);
    }

    /// <summary>
    /// Splits a raw value made of two equal halves into a SEQUENCE of two INTEGERs. For example, a
    /// 64-byte input gives R from bytes 0–31 and S from bytes 32–63. Each half is used as INTEGER
    /// content exactly as given, with no bytes added or removed.
    /// </summary>
    internal static Asn1Node SplitToSequence(byte[] data)
    {
        int offset;

        Asn1Node sequence = new Asn1Node(SequenceTag);

        // Integer division floors the half length, so with an odd length such as 65 each half is
        // 32 bytes and the last byte is not used.
        int half = data.Length / 2;
        //read R value
        offset = 0;
        byte[] r = Slice(data, offset, half);

        sequence.Add(new Asn1Node(Asn1Tag.Integer, r));

        //read S value
        offset = half;
        byte[] s = Slice(data, offset, half);

        sequence.Add(new Asn1Node(Asn1Tag.Integer, s));
        return sequence;
    }

    /// <summary>
    /// Copies length bytes starting at offset into a new array. Array.Copy throws if the range goes
    /// past the end of data.
    /// </summary>
    private static byte[] Slice(byte[] data, int offset, int length)
    {
        byte[] result = new byte[length];
        Array.Copy(data, offset, result, 0, length);
        return result;
    }

    /// <summary>
    /// Any other tag gives false and an empty string. Otherwise the content bytes of the node's
    /// ToDer encoding, after its tag and length, are decoded as ASCII, so bytes above 127 become '?'.
    /// </summary>
    internal static bool TryReadAscii(Asn1Node node, out string text)
    {
        if (node.GetTag() != UriTag)
        {
            text = string.Empty;
            return false;
        }
        // The text comes from re-encoding the node and removing the header, not from reading a
        // separate content property.
        text = System.Text.Encoding.ASCII.GetString(ContentBytes(node.ToDer()));
        return true;
    }

    /// <summary>
    /// Removes the DER tag and length header. The tag is assumed to be one byte. With a short-form
    /// length (high bit of der[1] clear) the header is 2 bytes. With a long form, the low seven
    /// bits give how many length bytes follow. For example, 0x82 gives a header of 2 + 2 = 4.
    /// Everything after the header is returned, so the content is not trimmed to the decoded
    /// length.
    /// </summary>
    private static byte[] ContentBytes(byte[] der)
    {
        int header = 2;
        if ((der[1] & 0x80) != 0)
            header += der[1] & 0x7F;
        return Slice(der, header, der.Length - header);
    }

    /// <summary>
    /// Creates a SEQUENCE node with no children, ready for later Add calls.
    /// </summary>
    internal static Asn1Node EmptySequence()
    {
        return new Asn1Node(SequenceTag);
    }

    /// <summary>
    /// Creates a SET node with no children.
    /// </summary>
    internal static Asn1Node EmptySet()
    {
        return new Asn1Node(SetTag);
    }

    /// <summary>
    /// The bytes from ToByteArray are reversed before they become INTEGER content. DER integer
    /// content is most-significant byte first.
    /// </summary>
    internal static Asn1Node EncodeInteger(IntegerValue2 value)
    {
        byte[] bytes = value.ToByteArray();
        Array.Reverse(bytes);
        return new Asn1Node(Asn1Tag.Integer, bytes);
    }

    /// <summary>
    /// BitConverter.GetBytes always gives four bytes in machine order. On a little-endian machine,
    /// reversing them makes the content big-endian and always four bytes long, so 1 becomes 00 00
    /// 00 01.
    /// </summary>
    internal static Asn1Node EncodeInteger(int value)
    {
        byte[] bytes = BitConverter.GetBytes(value);
        Array.Reverse(bytes);
        return new Asn1Node(Asn1Tag.Integer, bytes);
    }

    /// <summary>
    /// Extracts the same number that MS_CAPI generates for the serial number
    /// </summary>
    /// <param name="cert">the certificate to analize</param>
    /// <returns>the changed serial number</returns>
    internal static int GetSerialNumberAsInt(X509Certificate2 cert)
    {
        // extract the serial number
        byte[] serialNumber = cert.GetSerialNumber();

        // pad it with 0 right for better conversion
        if (serialNumber.Length < 4)
            Array.Resize<byte>(ref serialNumber, 4);

        // return the integer casting
        return BitConverter.ToInt32(serialNumber, 0);
    }

    /// <summary>
    /// X509Certificate2.GetSerialNumber gives the serial least-significant byte first. Reversing it
    /// gives the big-endian order used as INTEGER content, with the length unchanged.
    /// </summary>
    internal static Asn1Node EncodeSerialNumber(X509Certificate2 cert)
    {
        // extract the serial number
        byte[] serialNumber = cert.GetSerialNumber();

        // The serial number for MS CSP is the reverse
        Array.Reverse(serialNumber);

        // return a new der value out of the reversed serial number
        return new Asn1Node(Asn1Tag.Integer, serialNumber);
    }
}

/// <summary>
/// A content filter whose Accept returns true whenever the settings hold no usable four-number
/// range array. When they do, Accept checks the numbers against the stream layout and the bracketed
/// array text found in the stream.
/// </summary>
internal sealed class SignatureChecker : ContentFilter
{
    /// <summary>
    /// ASCII bytes of the string looked up with the same id that Accept uses as the settings key.
    /// It is searched for in the stream to find where the array text begins.
    /// </summary>
    private readonly byte[] rangeKey;

    /// <summary>
    /// ASCII search pattern. Its position relative to rangeKey decides which range must cover the
    /// array text.
    /// </summary>
    private readonly byte[] markerKey;

    /// <summary>
    /// ASCII pattern whose first occurrence after the owner's data offset marks the end of the
    /// search window.
    /// </summary>
    private readonly byte[] endKey;

    internal SignatureChecker()
    {
        rangeKey = System.Text.Encoding.ASCII.GetBytes(StringTable5.Lookup(-844125634));
        markerKey = System.Text.Encoding.ASCII.GetBytes(StringTable5.Lookup(-845083830));
        endKey = System.Text.Encoding.ASCII.GetBytes(StringTable5.Lookup(-845086331));
    }

    /// <summary>
    /// The filter's name comes from the shared string table, not a literal.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public override string GetName()
    {
        return StringTable5.Lookup(-844314869);
    }

    /// <summary>
    /// Each early return of true means the check does not apply: the stream has no entries, is one
    /// byte or shorter, the settings lack the key, or the array is missing or has fewer than four
    /// elements. A non-numeric element returns false, and only the first four numbers are used for
    /// the layout checks.
    /// </summary>
    public override bool Accept(INamedNodeCollection settings, CoreDocument data)
    {
        if (data.GetFile().GetStream().GetEntries() == null)
        {
            return true;
        }
        if (data.GetFile().GetStream().GetLength() <= 1)
        {
            return true;
        }
        if (!settings.Contains(StringTable5.Lookup(-844125634)))
        {
            return true;
        }
        IItemList3 range = settings[StringTable5.Lookup(-844125634)].AsArray();
        if (range == null || range.Count() < 4)
        {
            return true;
        }

        foreach (PdfObject item in range)
        {
            if (!item.IsNumber())
            {
                // only numeric entries are allowed, do not process further.
                return false;
            }
        }
        int firstOffset = range[0].AsNumber().GetValue();
        int firstLength = range[1].AsNumber().GetValue();
        int secondOffset = range[2].AsNumber().GetValue();
        int secondLength = range[3].AsNumber().GetValue();

        // Requires the first range to start at 0, both lengths to be positive, and the second
        // range to start after the first ends. For example, [0, 100, 300, 50] passes, but [0, 100,
        // 80, 50] fails because 80 ≤ 100.
        if (firstOffset != 0
            || firstLength <= 0 || secondOffset <= firstLength
            || secondLength <= 0)
            return false;

        // The search window starts at the data offset of the object that owns the settings.
        long start = settings.GetOwner().GetData().GetOffset();
        long end;

        // Finds the end of the window with an unbounded search. If endKey never appears, the check
        // fails.
        if (!FindSequence(data.GetFile().GetStream(), endKey, start, out end))
            return false;

        // The second range must begin inside the window. For example, start 200 and end 900 allow
        // secondOffset 300 but not 950.
        if (secondOffset < start || secondOffset > end)
            return false;

        long openPos, closePos, rangePos, markerPos;

        // Both keys must occur between start and end. Each search returns the position of the
        // first byte of its match.
        if (!FindSequence(data.GetFile().GetStream(), markerKey, start, end, out markerPos))
            return false;

        if (!FindSequence(data.GetFile().GetStream(), rangeKey, start, end, out rangePos))
            return false;

        // The array text must begin right after the range key.
        long textStart = rangePos + rangeKey.Length;

        // get opening bracket of text
        if (!FindByte(data.GetFile().GetStream(), (byte)'[', textStart, textStart + 10, out openPos))
            return false;

        // get closing bracket of text
        if (!FindByte(data.GetFile().GetStream(), (byte)']', textStart, out closePos))
            return false;

        // When the range key comes after the marker, the second range must cover the bracketed
        // text: it must start at or before '[' and end at or after ']'. For example, openPos 500
        // and closePos 530 need secondOffset ≤ 500 and secondOffset + secondLength ≥ 530.
        if (rangePos > markerPos)
        {
            if (secondOffset > openPos || secondOffset + secondLength < closePos)
                return false;
        }
        else
        {
            // Otherwise the first range, which starts at 0, must reach at least as far as the
            // closing bracket.
            if (firstLength < closePos)
                return false;
        }

        // The buffer holds both brackets. With '[' at 500 and ']' at 530 it is 31 bytes long.
        // Stream positions are cast to int for ReadSubByte.
        byte[] text = new byte[closePos - openPos + 1];
        data.GetFile().GetStream().ReadSubByte(text, (int)openPos, 0, text.Length);

        // The bracketed text is parsed as ASCII into integers. It must match the settings array
        // exactly, so any difference in count, value or order rejects it.
        return MatchesRange(PdfUtilities.ParseIntArray(System.Text.Encoding.ASCII.GetString(text)), range);
    }

    /// <summary>
    /// Compares counts first, so a parsed array with extra or missing numbers fails before any
    /// value is read. It then compares position by position and returns false at the first
    /// difference.
    /// </summary>
    private static bool MatchesRange(int[] expected, IItemList3 range)
    {
        if (expected.Length != range.Count())
        {
            return false;
        }
        for (int index = 0; index < expected.Length; index++)
        {
            if (range[index].AsNumber().GetValue() != expected[index])
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Naive pattern search over the inclusive range [from, to], reading one byte at a time. Spans
    /// shorter than the pattern fail at once, and a read returning -1 (end of data) stops the
    /// search with false. On a match, position is the index of the pattern's first byte.
    /// </summary>
    private static bool FindSequence(IDataStream stream, byte[] pattern, long from, long to, out long position)
    {
        position = -1;
        if (to - from < pattern.Length)
        {
            return false;
        }
        long pos = from;
        int count = 0;
        byte[] buf = new byte[1];
        while (pos <= to)
        {
            if (stream.ReadSubByte(buf, (int)pos, 0, 1) == -1)
                break;
            byte current = buf[0];

            pos++;
            if (current == pattern[count])
            {
                count++;
                if (count == pattern.Length)
                {
                    position = pos - pattern.Length;
                    return true;
                }
            }
            else
            {
                // Steps back to one past where the failed attempt began. For example, searching
                // "ab" in "aab" from 0: 'a' at 0 matches, 'a' at 1 fails, so pos becomes 2 − 1 =
                // 1. The search then matches "ab" at 1–2 and returns 3 − 2 = 1.
                pos -= count;
                count = 0;
            }
            if (pos > to)
                break;
        }
        return false;
    }

    /// <summary>
    /// Unbounded form of the search: long.MaxValue as the limit means only the end of the stream
    /// stops it.
    /// </summary>
    private static bool FindSequence(IDataStream stream, byte[] pattern, long from, out long position)
    {
        return FindSequence(stream, pattern, from, long.MaxValue, out position);
    }

    /// <summary>
    /// Returns the first position in the inclusive range [from, to] that holds value. It returns
    /// false at once when from equals to, and also when the stream reports end of data first.
    /// </summary>
    private static bool FindByte(IDataStream stream, byte value, long from, long to, out long position)
    {
        position = -1;
        if (to == from)
            return false;
        long pos = from;
        byte[] buf = new byte[1];
        while (pos <= to)
        {
            if (stream.ReadSubByte(buf, (int)pos, 0, 1) == -1)
                break;
            if (buf[0] == value)
            {
                position = pos;
                return true;
            }
            pos++;
            if (pos > to)
                break;
        }
        return false;
    }

    /// <summary>
    /// Searches until the stream reports end of data, using long.MaxValue as the limit.
    /// </summary>
    private static bool FindByte(IDataStream stream, byte value, long from, out long position)
    {
        return FindByte(stream, value, from, long.MaxValue, out position);
    }

}

/// <summary>
/// Keeps the credentials given at construction and passes the two triplets to the base class
/// unchanged.
/// </summary>
internal sealed class ProviderWrapper : ProviderBase4
{
    private Credentials credentials;

    public ProviderWrapper(Credentials settings, Triplet first, Triplet second)
        : base(first, second)
    {
        // Empty credentials are rejected before anything is stored. The exception's parameter name
        // comes from the string table.
        if (settings.IsEmpty())
        {
            throw new ArgumentNullException(StringTable5.Lookup(-843748098));
        }
        SetCredentials(settings);
    }

    /// <summary>
    /// Returns the same Credentials instance that was given to the constructor.
    /// </summary>
    internal Credentials GetSession()
    {
        return credentials;
    }

    private void SetCredentials(Credentials settings)
    {
        credentials = settings;
    }
}

/// <summary>
/// A layout element with exactly one child, an ImageBlock2. Its width and height come from the
/// given dimensions, and any zero dimension is filled in from the image's pixel size.
/// </summary>
internal sealed class ScaledImageElement : IndentedElement
{
    internal ScaledImageElement(ImageDimensions dimensions, ImageResource resource)
    {
        width = dimensions.GetWidth();
        height = dimensions.GetHeight();
        scale = dimensions.GetScale();
        // Fixed multiplier used only when all three dimensions are zero.
        double pixels = 65781.76;
        Size size = resource.GetImageSize(dimensions.GetImageKey());
        // When nothing is given, each side is pixel count × multiplier × 72 ÷ resolution,
        // truncated to int. For example, 100 px at a resolution of 72 gives 100 × 65781.76 × 72 /
        // 72 = 6,578,176.
        if (dimensions.GetWidth() == 0 && dimensions.GetHeight() == 0 && dimensions.GetScale() == 0)
        {
            width = (int)(size.Width * pixels * 72 / resource.GetResolutionX());
            height = (int)(size.Height * pixels * 72 / resource.GetResolutionY());
        }
        else if (dimensions.GetWidth() == 0)
        {
            // Width missing but height or scale given: the width keeps the image aspect ratio from
            // height plus scale, calculated in long so the product does not overflow int. For
            // example, height 200, scale 0 and a 300×150 image give 400. An image height of 0
            // throws DivideByZeroException.
            width = (int)(((long)dimensions.GetHeight() + dimensions.GetScale()) * size.Width / size.Height);
        }
        else if (dimensions.GetHeight() == 0 && dimensions.GetScale() == 0)
        {
            // Height and scale both zero but width given: the height follows the aspect ratio in
            // int arithmetic. For example, width 400 and a 300×150 image give 200. In every other
            // combination the given values are kept.
            height = dimensions.GetWidth() * size.Height / size.Width;
        }
        // add the image block as the only child
        this.GetChildren().Add(new ImageBlock2(this, resource, dimensions.GetImageKey()));
    }

    /// <summary>
    /// Returns the image block added in the constructor, which is always at index 0.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal override Node2 Child()
    {
        return this.GetChildren()[0];
    }

    /// <summary>
    /// The element writes no description of its own and passes the same printer to its only child.
    /// </summary>
    internal override void WriteDescription(DocumentPrinter printer)
    {
        // since there is only one child for this object, just let it write itself.
        Node2 child = this.GetChildren()[0];
        DocumentPrinter target = printer;
        child.WriteDescription(target);
    }
}

/// <summary>
/// A lookup table of string pairs, all resolved through the string table and registered with Add in
/// the constructor. The caseSensitive flag is passed on to the base table, which handles matching
/// of keys.
/// </summary>
internal sealed class ErrorCodeMap : LookupTableBase
{
    public ErrorCodeMap(bool caseSensitive): base(caseSensitive)
    {
        Add(StringTable5.Lookup(-844779762), StringTable5.Lookup(-844868219));
        Add(StringTable5.Lookup(-844779750), StringTable5.Lookup(-844868215));
        Add(StringTable5.Lookup(-844779744), StringTable5.Lookup(-844868194));
        Add(StringTable5.Lookup(-844695366), StringTable5.Lookup(-844868188));
        Add(StringTable5.Lookup(-844779722), StringTable5.Lookup(-844868184));

        Add(StringTable5.Lookup(-844779576), StringTable5.Lookup(-844868012));
        Add(StringTable5.Lookup(-844145847), StringTable5.Lookup(-844864592));
        Add(StringTable5.Lookup(-844779582), StringTable5.Lookup(-844868032));

        Add(StringTable5.Lookup(-844781116), StringTable5.Lookup(-844869130));
        Add(StringTable5.Lookup(-844779554), StringTable5.Lookup(-844868006));
        Add(StringTable5.Lookup(-844779548), StringTable5.Lookup(-844867982));
        Add(StringTable5.Lookup(-844779542), StringTable5.Lookup(-844868090));
        Add(StringTable5.Lookup(-844779642), StringTable5.Lookup(-844868087));
        Add(StringTable5.Lookup(-844696338), StringTable5.Lookup(-844868080));
        Add(StringTable5.Lookup(-844781482), StringTable5.Lookup(-844867847));
        Add(StringTable5.Lookup(-844779636), StringTable5.Lookup(-844868057));
        Add(StringTable5.Lookup(-844779716), StringTable5.Lookup(-844868166));
        Add(StringTable5.Lookup(-844696443), StringTable5.Lookup(-844868055));
        Add(StringTable5.Lookup(-844781470), StringTable5.Lookup(-844867948));
        Add(StringTable5.Lookup(-844781442), StringTable5.Lookup(-844869241));

        Add(StringTable5.Lookup(-844779602), StringTable5.Lookup(-844867900));
        Add(StringTable5.Lookup(-844779596), StringTable5.Lookup(-844867894));
        Add(StringTable5.Lookup(-844696418), StringTable5.Lookup(-844867874));
        Add(StringTable5.Lookup(-844779624), StringTable5.Lookup(-844868048));

        Add(StringTable5.Lookup(-844779590), StringTable5.Lookup(-844867868));
        Add(StringTable5.Lookup(-844781196), StringTable5.Lookup(-844869521));
        Add(StringTable5.Lookup(-844781476), StringTable5.Lookup(-844867955));
        Add(StringTable5.Lookup(-844696397), StringTable5.Lookup(-844867942));
        Add(StringTable5.Lookup(-844697098), StringTable5.Lookup(-844869150));
        Add(StringTable5.Lookup(-844781464), StringTable5.Lookup(-844867749));

        Add(StringTable5.Lookup(-844781558), StringTable5.Lookup(-844882379));
        Add(StringTable5.Lookup(-844696982), StringTable5.Lookup(-844868877));
        Add(StringTable5.Lookup(-844779756), StringTable5.Lookup(-844868733));

        Add(StringTable5.Lookup(-844781564), StringTable5.Lookup(-844866415));
        Add(StringTable5.Lookup(-844781104), StringTable5.Lookup(-844869346));

        Add(StringTable5.Lookup(-844781110), StringTable5.Lookup(-844869421));
        Add(StringTable5.Lookup(-844145979), StringTable5.Lookup(-844868833));

        Add(StringTable5.Lookup(-844146135), StringTable5.Lookup(-844868636));
        Add(StringTable5.Lookup(-844696931), StringTable5.Lookup(-844868820));
        Add(StringTable5.Lookup(-844696753), StringTable5.Lookup(-844868664));

        Add(StringTable5.Lookup(-844146053), StringTable5.Lookup(-844868807));
        Add(StringTable5.Lookup(-844781284), StringTable5.Lookup(-844869484));

        Add(StringTable5.Lookup(-844697299), StringTable5.Lookup(-844869318));
        Add(StringTable5.Lookup(-844697459), StringTable5.Lookup(-844869405));
        Add(StringTable5.Lookup(-844781312), StringTable5.Lookup(-844869499));
        Add(StringTable5.Lookup(-844781082), StringTable5.Lookup(-844869389));
        Add(StringTable5.Lookup(-844694869), StringTable5.Lookup(-844869332));

        Add(StringTable5.Lookup(-844699001), StringTable5.Lookup(-844868136));
        Add(StringTable5.Lookup(-844696144), StringTable5.Lookup(-844724930));
        Add(StringTable5.Lookup(-844781530), StringTable5.Lookup(-844867729));
        Add(StringTable5.Lookup(-844781518), StringTable5.Lookup(-844883786));
        Add(StringTable5.Lookup(-844693593), StringTable5.Lookup(-844883642));

        Add(StringTable5.Lookup(-844145927), StringTable5.Lookup(-844866346));
        Add(StringTable5.Lookup(-844146033), StringTable5.Lookup(-844866332));
        Add(StringTable5.Lookup(-844696634), StringTable5.Lookup(-844866319));

        Add(StringTable5.Lookup(-844145853), StringTable5.Lookup(-844866074));

        Add(StringTable5.Lookup(-844145825), StringTable5.Lookup(-844866061));
        Add(StringTable5.Lookup(-844694430), StringTable5.Lookup(-844866161));
        Add(StringTable5.Lookup(-844146027), StringTable5.Lookup(-844866417));
        Add(StringTable5.Lookup(-844781512), StringTable5.Lookup(-844883939));
        Add(StringTable5.Lookup(-844781362), StringTable5.Lookup(-844883909));
        Add(StringTable5.Lookup(-844779630), StringTable5.Lookup(-844866542));
        Add(StringTable5.Lookup(-844696788), StringTable5.Lookup(-844866514));
        Add(StringTable5.Lookup(-844780944), StringTable5.Lookup(-844866502));
        Add(StringTable5.Lookup(-844781050), StringTable5.Lookup(-844866267));
        Add(StringTable5.Lookup(-844696651), StringTable5.Lookup(-844866256));
        Add(StringTable5.Lookup(-844781250), StringTable5.Lookup(-844866101));
        Add(StringTable5.Lookup(-844781350), StringTable5.Lookup(-844883341));

        Add(StringTable5.Lookup(-844780864), StringTable5.Lookup(-844869161));
        Add(StringTable5.Lookup(-844781344), StringTable5.Lookup(-844670887));
        Add(StringTable5.Lookup(-844697204), StringTable5.Lookup(-844869210));
        Add(StringTable5.Lookup(-844781124), StringTable5.Lookup(-844869199));
        Add(StringTable5.Lookup(-844780912), StringTable5.Lookup(-844869596));
        Add(StringTable5.Lookup(-844698629), StringTable5.Lookup(-844882138));
        Add(StringTable5.Lookup(-844781432), StringTable5.Lookup(-844882295));

        Add(StringTable5.Lookup(-844696548), StringTable5.Lookup(-844868107));
        Add(StringTable5.Lookup(-844780950), StringTable5.Lookup(-844868704));
        Add(StringTable5.Lookup(-844145807), StringTable5.Lookup(-844868956));
        Add(StringTable5.Lookup(-844697264), StringTable5.Lookup(-844880641));

        Add(StringTable5.Lookup(-844691681), StringTable5.Lookup(-844867724));
        Add(StringTable5.Lookup(-844697365), StringTable5.Lookup(-844869591));

        Add(StringTable5.Lookup(-844707405), StringTable5.Lookup(-844880676));
        Add(StringTable5.Lookup(-844145967), StringTable5.Lookup(-844868754));
        Add(StringTable5.Lookup(-844698652), StringTable5.Lookup(-844882163));
        Add(StringTable5.Lookup(-844697004), StringTable5.Lookup(-844868910));
        Add(StringTable5.Lookup(-844781236), StringTable5.Lookup(-844883243));
        Add(StringTable5.Lookup(-844781356), StringTable5.Lookup(-844869056));
        Add(StringTable5.Lookup(-844781242), StringTable5.Lookup(-844867720));
        Add(StringTable5.Lookup(-844781224), StringTable5.Lookup(-844881969));
        Add(StringTable5.Lookup(-844780824), StringTable5.Lookup(-844869376));
        Add(StringTable5.Lookup(-844781076), StringTable5.Lookup(-844867810));
        Add(StringTable5.Lookup(-844781202), StringTable5.Lookup(-844882323));
        Add(StringTable5.Lookup(-844699085), StringTable5.Lookup(-844868295));
        Add(StringTable5.Lookup(-844781290), StringTable5.Lookup(-844882066));
        Add(StringTable5.Lookup(-844697390), StringTable5.Lookup(-844883680));
        Add(StringTable5.Lookup(-844698869), StringTable5.Lookup(-844882087));
        Add(StringTable5.Lookup(-844781278), StringTable5.Lookup(-844883703));
        Add(StringTable5.Lookup(-844781272), StringTable5.Lookup(-844867830));

        Add(StringTable5.Lookup(-844146175), StringTable5.Lookup(-844868985));
        Add(StringTable5.Lookup(-844698698), StringTable5.Lookup(-844881965));
        Add(StringTable5.Lookup(-844781410), StringTable5.Lookup(-844869305));
        Add(StringTable5.Lookup(-844780924), StringTable5.Lookup(-844869573));
        Add(StringTable5.Lookup(-844780770), StringTable5.Lookup(-844869613));

        Add(StringTable5.Lookup(-844146267), StringTable5.Lookup(-844866400));
        Add(StringTable5.Lookup(-844146381), StringTable5.Lookup(-844866383));
        Add(StringTable5.Lookup(-844696702), StringTable5.Lookup(-844866240));
        Add(StringTable5.Lookup(-844781392), StringTable5.Lookup(-844866209));

        Add(StringTable5.Lookup(-844781398), StringTable5.Lookup(-844869039));
        Add(StringTable5.Lookup(-844781170), StringTable5.Lookup(-844867804));
        Add(StringTable5.Lookup(-844781164), StringTable5.Lookup(-844867778));
        Add(StringTable5.Lookup(-844781158), StringTable5.Lookup(-844867646));
        Add(StringTable5.Lookup(-844698723), StringTable5.Lookup(-844882118));
        Add(StringTable5.Lookup(-844780722), StringTable5.Lookup(-844869629));
        Add(StringTable5.Lookup(-844145993), StringTable5.Lookup(-844868752));

        Add(StringTable5.Lookup(-844146093), StringTable5.Lookup(-844880788));
        Add(StringTable5.Lookup(-844696849), StringTable5.Lookup(-844868849));
        Add(StringTable5.Lookup(-844696730), StringTable5.Lookup(-844868623));
        Add(StringTable5.Lookup(-844781064), StringTable5.Lookup(-844880561));
        Add(StringTable5.Lookup(-844697542), StringTable5.Lookup(-844869520));
        Add(StringTable5.Lookup(-844781130), StringTable5.Lookup(-844880773));

        Add(StringTable5.Lookup(-844781032), StringTable5.Lookup(-844880551));
        Add(StringTable5.Lookup(-844780990), StringTable5.Lookup(-844882159));
        Add(StringTable5.Lookup(-844781322), StringTable5.Lookup(-844868892));
        Add(StringTable5.Lookup(-844780836), StringTable5.Lookup(-844869249));
        Add(StringTable5.Lookup(-844781316), StringTable5.Lookup(-844869096));
        Add(StringTable5.Lookup(-844696262), StringTable5.Lookup(-844867627));
        Add(StringTable5.Lookup(-844780984), StringTable5.Lookup(-844882431));
        Add(StringTable5.Lookup(-844780798), StringTable5.Lookup(-844867657));

        Add(StringTable5.Lookup(-844696191), StringTable5.Lookup(-844867676));
        Add(StringTable5.Lookup(-844780962), StringTable5.Lookup(-844867620));
        Add(StringTable5.Lookup(-844780956), StringTable5.Lookup(-844882247));
        Add(StringTable5.Lookup(-844698912), StringTable5.Lookup(-844882220));
        Add(StringTable5.Lookup(-844699202), StringTable5.Lookup(-844882204));
        Add(StringTable5.Lookup(-844146113), StringTable5.Lookup(-844866472));
        Add(StringTable5.Lookup(-844145945), StringTable5.Lookup(-844866442));
        Add(StringTable5.Lookup(-844779536), StringTable5.Lookup(-844866556));
        Add(StringTable5.Lookup(-844146147), StringTable5.Lookup(-844866194));
        Add(StringTable5.Lookup(-844146153), StringTable5.Lookup(-844866181));
        Add(StringTable5.Lookup(-844781152), StringTable5.Lookup(-844866296));
        Add(StringTable5.Lookup(-844697238), StringTable5.Lookup(-844869279));
        Add(StringTable5.Lookup(-844781038), StringTable5.Lookup(-844882397));
        Add(StringTable5.Lookup(-844698953), StringTable5.Lookup(-844882275));
        Add(StringTable5.Lookup(-844696236), StringTable5.Lookup(-844867905));
        Add(StringTable5.Lookup(-844781190), StringTable5.Lookup(-844671242));
        Add(StringTable5.Lookup(-844696288), StringTable5.Lookup(-844867799));

        Add(StringTable5.Lookup(-844781044), StringTable5.Lookup(-844658730));
        Add(StringTable5.Lookup(-844781010), StringTable5.Lookup(-844882300));
        Add(StringTable5.Lookup(-844781230), StringTable5.Lookup(-844869468));
        Add(StringTable5.Lookup(-844145913), StringTable5.Lookup(-844868790));
        Add(StringTable5.Lookup(-844145933), StringTable5.Lookup(-844869080));
        Add(StringTable5.Lookup(-844146225), StringTable5.Lookup(-844869006));
        Add(StringTable5.Lookup(-844145819), StringTable5.Lookup(-844869292));
        Add(StringTable5.Lookup(-844780792), StringTable5.Lookup(-844869566));
        Add(StringTable5.Lookup(-844780998), StringTable5.Lookup(-844881947));
        Add(StringTable5.Lookup(-844146059), StringTable5.Lookup(-844868772));
        Add(StringTable5.Lookup(-844696197), StringTable5.Lookup(-844867765));
        Add(StringTable5.Lookup(-844781070), StringTable5.Lookup(-844868923));
        Add(StringTable5.Lookup(-844697159), StringTable5.Lookup(-844869107));
        Add(StringTable5.Lookup(-844145973), StringTable5.Lookup(-844868717));
        Add(StringTable5.Lookup(-844145813), StringTable5.Lookup(-844868984));
        Add(StringTable5.Lookup(-844696103), StringTable5.Lookup(-844867598));
        Add(StringTable5.Lookup(-844695702), StringTable5.Lookup(-844869452));
        Add(StringTable5.Lookup(-844780890), StringTable5.Lookup(-844882134));
        Add(StringTable5.Lookup(-844780884), StringTable5.Lookup(-844882055));
        Add(StringTable5.Lookup(-844780918), StringTable5.Lookup(-844867592));
        Add(StringTable5.Lookup(-844781504), StringTable5.Lookup(-844867850));
        Add(StringTable5.Lookup(-844781552), StringTable5.Lookup(-844869539));
        Add(StringTable5.Lookup(-844780878), StringTable5.Lookup(-844882061));
        Add(StringTable5.Lookup(-844780872), StringTable5.Lookup(-844882272));

        Add(StringTable5.Lookup(-844699130), StringTable5.Lookup(-844727106));
        Add(StringTable5.Lookup(-844780830), StringTable5.Lookup(-844869425));
        Add(StringTable5.Lookup(-844780802), StringTable5.Lookup(-844868137));
        Add(StringTable5.Lookup(-844146141), StringTable5.Lookup(-844866488));
        Add(StringTable5.Lookup(-844780716), StringTable5.Lookup(-844867700));
        Add(StringTable5.Lookup(-844781524), StringTable5.Lookup(-844867921));
        Add(StringTable5.Lookup(-844781004), StringTable5.Lookup(-844867602));
        Add(StringTable5.Lookup(-844698977), StringTable5.Lookup(-844867985));
        Add(StringTable5.Lookup(-844780710), StringTable5.Lookup(-844882091));
        Add(StringTable5.Lookup(-844696708), StringTable5.Lookup(-844868676));
        Add(StringTable5.Lookup(-844697062), StringTable5.Lookup(-844868929));
        Add(StringTable5.Lookup(-844780704), StringTable5.Lookup(-844882097));

        Add(StringTable5.Lookup(-844780676), StringTable5.Lookup(-844725274));
        Add(StringTable5.Lookup(-844781404), StringTable5.Lookup(-844869010));
        Add(StringTable5.Lookup(-844780842), StringTable5.Lookup(-844868311));
        Add(StringTable5.Lookup(-844780682), StringTable5.Lookup(-844867694));
        Add(StringTable5.Lookup(-844781438), StringTable5.Lookup(-844869240));
        Add(StringTable5.Lookup(-844696168), StringTable5.Lookup(-844867653));
        Add(StringTable5.Lookup(-844698766), StringTable5.Lookup(-844882252));
        Add(StringTable5.Lookup(-844780764), StringTable5.Lookup(-844869560));
    }

    /// <summary>
    /// Elements of this table default to the P_NARROW kind.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal override ElementKind7 DefaultKind()
    {
        return ElementKind7.P_NARROW;
    }
}

/// <summary>
/// Options with a buffer limit. The base is always set up with CBC mode.
/// </summary>
internal sealed class ReadOptions : ContextHolder2
{
    /// <summary>
    /// Starts at 255. SetBufferLimit stores any int without checking it.
    /// </summary>
    private int bufferLimit = 255;

    public ReadOptions()
        : base(CipherMode2.Cbc)
    {
    }

    public int GetBufferLimit()
    {
        return bufferLimit;
    }

    public void SetBufferLimit(int limit)
    {
        bufferLimit = limit;
    }
}
