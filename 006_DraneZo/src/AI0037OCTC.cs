/*
 * Groups several small types that turn input into fields, which later methods test before they
 * act. There is an operand record with signed display text, two commands that read short slash
 * codes and apply them to a graphics context, and a rule that wraps element content in braces
 * inside a quoted scope. There is also an ASCII85 stream decoder, a TIFF header reader that
 * decides whether an image is supported, a TrueType head table reader, a builder of child cells,
 * and an option element whose selected state is loaded lazily. The commands use -1 to mean that no
 * value was parsed. The TIFF reader does all its reading in its constructor, so its getters and
 * IsSupported only reflect what the header held.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

/// <summary>
/// Operand with a signed raw value, a key-and-value flag and an optional secondary value. The
/// secondary value stays -1 unless the six-argument constructor supplies it.
/// </summary>
internal class ValueRecord : OperandBase
{
    private int rawValue;
    private bool flag;
    /// <summary>
    /// -1 means no secondary value was given, and ToString then leaves out the max= part.
    /// </summary>
    private int secondaryValue = -1;

    public ValueRecord(int value, int itemCount, bool isKeyValue, NodeBase6 list, bool dictionaryPart) : base(value, list, dictionaryPart)
    {
        rawValue = itemCount;
        flag = isKeyValue;
    }

    /// <summary>
    /// Runs the five-argument constructor first, then replaces the -1 default with
    /// maxBackReference.
    /// </summary>
    public ValueRecord(int value, int itemCount, bool isKeyValue, int maxBackReference, NodeBase6 list, bool dictionaryPart)
            : this(value, itemCount, isKeyValue, list, dictionaryPart)
    {
        secondaryValue = maxBackReference;
    }

    public static int DefaultLimit2 = 50;

    /// <summary>
    /// Shared static instance with zero values, no list and the dictionary-part flag set.
    /// SetRawValue on it changes the value for every reader of this field.
    /// </summary>
    public static ValueRecord Default = new ValueRecord(0, 0, false, null, true);

    /// <summary>
    /// Return string from int.
    /// </summary>
    private static string GetName(int i)
    {
        return PageLayoutBase.GetObjectName(i);
    }

    /// <summary>
    /// Returns from int as string.
    /// </summary>
    internal static string FormatSigned(int i)
    {
        // The sign is split off and the magnitude is formatted on its own, so a special magnitude
        // can be replaced by text. For -7 the result is "-" + "7" = "-7". Math.Abs throws
        // OverflowException for int.MinValue.
        string sign = i < 0 ? "-" : string.Empty;
        int index = Math.Abs(i);
        // A magnitude equal to OperandBase.DefaultLimit prints a fixed decoded string instead of
        // digits. So -DefaultLimit prints that string with a leading minus.
        string value = index == OperandBase.DefaultLimit ? StringDecoder2.GetString(1579546685) : index.ToString();
        return sign + value;
    }

    public override bool IsFocusable()
    {
        return true;
    }

    public override int ReadFirstOperand()
    {
        ValueRecord record = this;
        return record.rawValue;
    }

    /// <summary>
    /// Sets the value.
    /// </summary>
    public void SetRawValue(int value)
    {
        rawValue = value;
    }

    public bool GetFlag()
    {
        ValueRecord record = this;
        return record.flag;
    }

    public override bool IsSelectable()
    {
        // Only the exact negative of OperandBase.DefaultLimit counts here; the positive limit does
        // not.
        return rawValue == -OperandBase.DefaultLimit;
    }

    public int GetSecondaryValue()
    {
        ValueRecord record = this;
        return record.secondaryValue;
    }

    public override string ToString()
    {
        StringBuilder builder = new StringBuilder(64);
        if (IsWide()) builder.Append("rev");
        builder.Append("id=");
        builder.Append(" val=");
        builder.Append(FormatSigned(rawValue));
        if (flag) builder.Append(" key+val");
        builder.Append(" idx=");
        builder.Append(GetOperand());
        // The two suffixes exclude each other. A selectable record shows its secondary value as
        // len=. Otherwise a raw value of zero or more, with a secondary value other than -1, shows
        // it as max=.
        if (IsSelectable())
        {
            builder.Append(" (len=").Append(GetName(secondaryValue)).Append(')');
        }
        else if (rawValue >= 0 && secondaryValue != -1)
        {
            builder.Append(" (max=").Append(GetName(secondaryValue)).Append(')');
        }
        return builder.ToString();
    }
}

/// <summary>
/// Stores a name and a target element in inherited fields. Both overrides do nothing, so the object
/// only carries those two values.
/// </summary>
internal sealed class CallbackSink : ModelBase
{
    public CallbackSink(string s, ReportElement pi)
    {
        name = s;
        target = pi;
    }

    public override void __nf63639a1497252807e5ada94(ReportElement pi)
    {
    }

    public override void Reset()
    {
    }
}

/// <summary>
/// Command keyed "/x/" that carries two counts read from text. The y count sets a position and the
/// x count picks one of eleven state-machine actions; -1 in either means not given.
/// </summary>
internal sealed class TextCommand : NumberFormatterBase
{
    private int yCount = -1; // default bad value

    private int xCount = -1; // default bad value

    public TextCommand()
    {
    }

    public override string GetKey()
    {
        return "/x/";
    }

    public int GetYCount()
    {
        TextCommand command = this;
        return command.yCount;
    }

    public void SetYCount(int value)
    {
        yCount = value;
    }

    public int GetXCount()
    {
        TextCommand command = this;
        return command.xCount;
    }

    public void SetXCount(int value)
    {
        xCount = value;
    }

    public override int Parse(string s)
    {
        // Drops the first two characters. Letters and digits in the rest are then read, and any
        // other character, such as a slash, is ignored.
        s = s.Substring(2);

        StringBuilder numberBuilder = new StringBuilder();

        // Parse string by letters - each letter ends a number
        foreach (char c in s.ToCharArray())
        {
            // Each letter closes the digits gathered so far. For "/x/5y2X" the rest is "/5y2X",
            // which gives yCount 5 and xCount 2. A letter with no digits before it stores 0,
            // letters other than x and y discard their number, and digits after the last letter
            // are dropped.
            if (char.IsLetter(c))
            {
                ApplyPart(c, numberBuilder);
                numberBuilder = new StringBuilder();
            }
            else if (char.IsDigit(c))
            {
                numberBuilder.Append(c);
            }
        }

        // Returns 0 whatever was parsed; the results live only in the fields.
        return 0;
    }

    public override void Accept(IGraphicsContext3 context)
    {
        // Does nothing unless the context is a state machine.
        if (context is IStateMachine2)
        {
            // Counts outside 0..32767 are ignored, and so is the -1 default.
            if (yCount > -1 && yCount <= 32767)
            {
                ((IStateMachine2)context).GetCurrent().SetPosition(yCount);
            }
            // Only 0 to 10 pick an action. Each case works on the machine or on its current item,
            // and cases 4, 8, 9 and 10 pass the current position as their argument.
            if (xCount > -1 && xCount <= 10)
            {
                IStateMachine2 machine = (IStateMachine2)context;
                switch (xCount)
                {
                case 0:
                    machine.MoveNext();
                    break;
                case 1:
                    machine.Restart();
                    break;
                case 2:
                    machine.SetFinal(true);
                    break;
                case 3:
                    machine.SetFinal(false);
                    break;
                case 4:
                    machine.GetCurrent().SetStart(machine.GetCurrent().GetPosition());
                    break;
                case 5:
                    machine.GetCurrent().MoveToStart();
                    break;
                case 6:
                    machine.GetCurrent().MoveToEnd();
                    break;
                case 7:
                    machine.GetCurrent().ResetRange();
                    break;
                case 8:
                    machine.GetCurrent().SetEnd(machine.GetCurrent().GetPosition());
                    break;
                case 9:
                    machine.GetCurrent().SetMark(machine.GetCurrent().GetPosition(), true);
                    break;
                case 10:
                    machine.GetCurrent().SetMark(machine.GetCurrent().GetPosition(), false);
                    break;
                }
                return;
            }
        }
    }

    public override string ToString()
    {
        StringBuilder sb = new StringBuilder(NumberFormatterBase.DefaultLabel);
        sb.Append(GetKey());
        if (yCount != -1)
        {
            sb.Append(yCount);
            sb.Append('y');
        }
        if (xCount != -1)
        {
            sb.Append(xCount);
            sb.Append('x');
        }
        // Uppercases the final letter so the text ends in Y or X: with yCount 5 and xCount 2 the
        // tail is "/x/5y2X". With neither count set, the last character is '/' and is left alone.
        // Parse treats both letter cases alike.
        char ch = sb[sb.Length - 1];
        if (char.IsLower(ch))
        {
            sb.Replace(ch, char.ToUpper(ch), sb.Length - 1, 1);
        }
        return sb.ToString();
    }

    private void ApplyPart(char ch, StringBuilder numberBuilder)
    {
        // An empty number means 0. A digit run beyond int range makes int.Parse throw
        // OverflowException.
        int n = 0;
        if (numberBuilder.Length > 0)
            n = int.Parse(numberBuilder.ToString());

        if (ch == 'Y' || ch == 'y')
        {
            yCount = n;
        }
        else if (ch == 'X' || ch == 'x')
        {
            xCount = n;
        }
    }
}

/// <summary>
/// Command keyed "/h/" that holds one ordinal and applies it to the context as a count; -1 means
/// not set.
/// </summary>
internal sealed class OrdinalCommand : NumberFormatterBase
{
    private int ordinal = -1;

    public OrdinalCommand()
    {
    }

    public override string GetKey()
    {
        return "/h/";
    }

    public int GetOrdinal()
    {
        OrdinalCommand command = this;
        return command.ordinal;
    }

    public void SetOrdinal(int value)
    {
        ordinal = value;
    }

    public override int Parse(string s)
    {
        // Keeps the text between the first two characters and the last one, so "/h12/" gives "12"
        // and then 12. Text shorter than three characters makes Substring throw, and a non-numeric
        // middle makes int.Parse throw.
        ordinal = int.Parse(s.Substring(2, s.Length - 1 - 2));

        return 0;
    }

    public override void Accept(IGraphicsContext3 context)
    {
        OrdinalCommand command = this;
        // Only 0..32767 reaches the context, so the unset -1 is never applied.
        if (command.ordinal >= 0 && command.ordinal <= 32767)
        {
            context.SetCount(command.ordinal);
        }
    }

    public override string ToString()
    {
        string s1 = NumberFormatterBase.DefaultLabel;
        string s2 = @"/h{0}/";
        string s3 = "{0}";
        // Produces DefaultLabel followed by "/h", the ordinal and "/", so an ordinal of 12 gives
        // "/h12/" after the label, the shape Parse reads.
        return s1 + s2.Replace(s3, ordinal.ToString());
    }
}

/// <summary>
/// Writes an element as a braced group inside a quoted scope. CanEnter opens the scope and the
/// braces and CanRestore closes them, so the two calls must pair for PushScope and PopScope to stay
/// balanced.
/// </summary>
internal sealed class OptionRuleHandler : RuleBase2
{
    public override bool CanEnter(Element6 element, ScopeContext2 context)
    {
        // The scope is pushed before any text, so all the text is written under the quoted access
        // level.
        context.PushScope(AccessLevel.Quoted);
        context.GetEnvironment().WriteText(context, "{{");
        // The content attribute is written only when present; an empty pair of quotes follows it
        // either way.
        if (Accessors.HasAttributeNode(element, Config2.CatalogKeys.CatalogKeyContent))
            context.GetEnvironment().WriteText(context, Accessors.GetAttribute(element, Config2.CatalogKeys.CatalogKeyContent));
        context.GetEnvironment().WriteText(context, "\"\"");
        return false;
    }

    public override bool CanRestore(Element6 element, ScopeContext2 context)
    {
        // A second empty quote pair is written only while the context is disabled, before the
        // closing braces.
        if (!context.GetIsEnabled())
            context.GetEnvironment().WriteText(context, "\"\"");
        context.GetEnvironment().WriteText(context, "}}");
        // Pops the scope pushed in CanEnter, after the closing braces have been written inside it.
        context.PopScope();
        return false;
    }

    public override CheckResult ClassifyTarget(ScopeContext2 context)
    {
        return CheckResult.NotApplicable;
    }

    public override CheckResult ClassifyPair(ScopeContext2 context, ScopeContext2 other)
    {
        return CheckResult.NotApplicable;
    }
}

internal sealed class ElementNameProvider : ValueExpression
{
    protected override string GetFormatName()
    {
        return "/SimplePdfGroup/";
    }
}

/// <summary>
/// ASCII85 decoder.
/// </summary>
internal sealed class Ascii85Decoder : IStreamFilter2, ByteCodec2
{
    /// <summary>
    /// Indexed by byte values 0 to 32. An entry of 1 marks a character that the decoder skips
    /// between digits.
    /// </summary>
    public static readonly int[] ValidCharTable;

    /// <summary>
    /// Buffers for one group: five input characters decode to four output bytes. They are fields so
    /// they keep their contents across loop passes.
    /// </summary>
    private int[] inputChars = new int[5];
    private int[] outputBytes = new int[4];

    public Ascii85Decoder()
    {
    }

    private static bool IsSkippable(int i)
    {
        // The bounds are checked first, so -1 from the end of the stream and bytes above 32 never
        // index the table.
        return i >= 0 && i <= 32 && ValidCharTable[i] == 1;
    }

    public ObjectKind3 CreateContext()
    {
        return ObjectKind3.Ascii85;
    }

    public void Transform(Stream sourceStream, Stream destStream, int numberOfFilters, params object[] args)
    {
        // Both streams are rewound, so decoding always starts at the beginning of the source and
        // writes the destination from its start.
        sourceStream.Seek(0, SeekOrigin.Begin);
        destStream.Seek(0, SeekOrigin.Begin);

        int idx, count, n, read;
        ulong t;
        bool eod = false;

        count = 0;
        n = 0;
        read = 0;

        // read counts every byte taken, skipped ones included, and the loop stops once it reaches
        // the source length.
        long length = sourceStream.Length;

        while (!eod && read < length)
        {
            // A new group is read only after all n bytes of the previous group are written; count
            // equals n after each write loop.
            if (count >= n)
            {
                if (eod) break;

                count = 0;

                do
                {
                    inputChars[0] = sourceStream.ReadByte();
                    read++;
                }
                // skip CR,LF and other allowed chars
                while (IsSkippable(inputChars[0]));

                // A '~' or the end of the stream where a group would start ends decoding at once,
                // and nothing more is written.
                if (inputChars[0] == '~' || inputChars[0] == -1)
                {
                    eod = true;
                    n = 0;
                    return;
                }
                else if (inputChars[0] == 'z')
                {
                    /* All-zero group */
                    outputBytes[0] = outputBytes[1] = outputBytes[2] = outputBytes[3] = 0;
                    // 'z' is the shorthand for a group of four zero bytes.
                    n = 4;
                }
                else
                {
                    // Reads the other four characters, skipping the same characters. A '~' or the
                    // end of the stream stops early and leaves idx where it was seen.
                    for (idx = 1; idx < 5; idx++)
                    {
                        inputChars[idx] = sourceStream.ReadByte();
                        read++;
                        // skip CR,LF and other allowed characters
                        while (IsSkippable(inputChars[idx]))
                        {
                            inputChars[idx] = sourceStream.ReadByte();
                            read++;
                        }

                        if (inputChars[idx] == '~' || inputChars[idx] == -1)
                        {
                            break;
                        }
                    }
                    // k valid characters give k - 1 bytes. A full group leaves idx at 5 and n at
                    // 4, while a stop at idx 3, after three characters, gives n = 2.
                    n = idx - 1;
                    /* obviously wrong_data but why not to try to save? */
                    if (idx < 5 && (inputChars[idx] == '~' || inputChars[idx] == -1))
                    {
                        // The missing places are filled with 'u', the highest digit, so the
                        // partial group rounds up and its leading bytes come out right. Decoding
                        // ends after this group.
                        for (; idx < 5; idx++)
                            inputChars[idx] = 'u';
                        eod = true;
                    }
                    t = 0;
                    for (idx = 0; idx < 5; idx++)
                    {
                        // Base-85 digits with '!' as zero, most significant first: for "!!!!\"" t
                        // is 1, which gives bytes 0, 0, 0, 1. The largest five-digit value exceeds
                        // 32 bits but fits in the ulong, and only its low 32 bits are kept.
                        t = t * 85 + (ulong)(inputChars[idx] - '!');
                    }
                    for (idx = 3; idx >= 0; idx--)
                    {
                        // Bytes are filled from the end backwards, so outputBytes[0] holds the
                        // most significant byte.
                        outputBytes[idx] = (int)(t & 0xff);
                        t >>= 8;
                    }
                }
            }
            // Writes the n bytes of this group, so a partial group writes only its first n bytes.
            for (count = 0; count < n; count++)
            {
                destStream.WriteByte((byte)outputBytes[count]);
            }
        }
    }

    public bool IsReversible()
    {
        return false;
    }

    public byte[] CopyAligned(byte[] encodedByteArray, params object[] args)
    {
        using (MemoryStream ms = new MemoryStream())
        {
            int i = 0;
            while (i < encodedByteArray.Length)
            {
                _ = encodedByteArray[0];
                _ = encodedByteArray[1];
                _ = encodedByteArray[2];
                _ = encodedByteArray[3];
                i += 4;
            }

            return ms.ToArray();
        }
    }
}

/// <summary>
/// Header tags that holds information about the size of the image
/// </summary>
internal sealed class TiffImageInfo
{
    /// <summary>
    /// Stream position of the TIFF header. Every offset read from the file is added to it.
    /// </summary>
    private readonly long headerOffset;
    /// <summary>
    /// Stays 0 until a Width tag is read, and GetWidth reports 100 in that case; height works the
    /// same way.
    /// </summary>
    private uint width;
    private uint height;
    private double xResolution;
    private double yResolution;
    /// <summary>
    /// These defaults remain when the matching tag is absent or the header fails validation, and
    /// IsSupported judges them as they are.
    /// </summary>
    private PhotometricInterpretation photometric = PhotometricInterpretation.Undefined;
    private ResolutionUnit resolutionUnit = ResolutionUnit.Inch;
    private CodecInfo compression = CodecInfo.None;
    private PlanarConfiguration planarConfiguration = PlanarConfiguration.Chunky;
    private InkSet inkSet = InkSet.Cmyk;
    private ushort samplesPerPixel = 1;
    private ushort numberOfInks = 4;
    /// <summary>
    /// Holds one 0 entry by default, so bitsPerSample[0] can be read even without a BitsPerSample
    /// tag.
    /// </summary>
    private ushort[] bitsPerSample = new ushort[1];

    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="TiffImageInfo"/> class for reading.
    /// </summary>
    /// <param name="reader">The reader from which to read the image.</param>
    public TiffImageInfo(ReaderAdapter reader)
    {
        // The offset to the TIFF header is calculated as we read;
        // this is important if the TIFF is embedded inside another file.
        headerOffset = reader.GetBaseStream().Position;
        // All parsing happens here, so the getters only expose what this call read.
        LoadHeader(reader);
    }

    #endregion

    #region Loaders

    /// <summary>
    /// Loads the file header.
    /// </summary>
    private void LoadHeader(ReaderAdapter reader)
    {
        // read byte order (either 'II' or 'MM')
        bool isBigEndian = reader.ReadBigEndianInt16() == 0x4D4D; // MM marker

        // read and validate header
        ushort word42 = ReadUInt16(reader, isBigEndian);
        // 42 is the TIFF identifier. Any other value returns early and leaves every field at its
        // default. Any marker other than 'MM' is read as little-endian, so a bad byte order is
        // usually caught here.
        if (word42 != 0x002a)
        {
            return;
        }

        // Find the position of the first IFD and read the IFDs.
        uint firstIFDOffset = ReadUInt32(reader, isBigEndian);
        // IFD offsets count from the header, not from the stream start, so a TIFF embedded in
        // another file still resolves.
        reader.GetBaseStream().Position = headerOffset + firstIFDOffset;
        ushort entryCount = ReadUInt16(reader, isBigEndian);

        // Each entry is 12 bytes: tag 2, type 2, count 4, then the value or an offset 4.
        long ifdOffset = reader.GetBaseStream().Position;
        for (int entryIdx = 0; entryIdx < entryCount; entryIdx++)
        {
            // The position is restored from ifdOffset on each pass because an entry may jump
            // elsewhere to read its value. Advancing by 12 keeps the start of the next entry
            // independent of that jump.
            reader.GetBaseStream().Position = ifdOffset;
            ifdOffset += 12L;

            // Read the entry.
            ushort tag = ReadUInt16(reader, isBigEndian);
            ushort type = ReadUInt16(reader, isBigEndian);
            uint count = ReadUInt32(reader, isBigEndian);

            // value is stored as a byte, first 4 bytes of it. we need offset - move to it
            if (type == 1 && count > 4 || type == 2 && count > 4 || type == 3 && count > 2 || type == 4 && count > 1
                || type == 5)
            {
                // Reached when the values need more than four bytes: bytes and ASCII over 4,
                // shorts over 2, longs over 1, and every rational, which takes 8 bytes. Three
                // 16-bit BitsPerSample values take 6 bytes, so the field holds an offset; a single
                // value is read in place.
                uint offset = ReadUInt32(reader, isBigEndian);
                reader.GetBaseStream().Position = headerOffset + offset;
            }

            // Parse the entry according to the tag.
            switch (tag)
            {
                // Tags not listed are skipped, since the next pass moves to the next entry anyway.
                case 256 /*Width*/:
                    {
                        // Type 3 is SHORT; any other type is read as a 32-bit value.
                        width = type == 3 ? ReadUInt16(reader, isBigEndian) : ReadUInt32(reader, isBigEndian);
                        break;
                    }
                case 257 /*Height*/:
                    {
                        height = type == 3 ? ReadUInt16(reader, isBigEndian) : ReadUInt32(reader, isBigEndian);
                        break;
                    }
                case 282 /*XResolution*/:
                    {
                        xResolution = ReadRational(reader, isBigEndian);
                        break;
                    }
                case 283 /*YResolution*/:
                    {
                        yResolution = ReadRational(reader, isBigEndian);
                        break;
                    }
                case 262 /*PhotometricInterpretation*/:
                    {
                        photometric = (PhotometricInterpretation)ReadUInt16(reader, isBigEndian);
                        break;
                    }
                case 296 /*ResolutionUnit*/:
                    {
                        resolutionUnit = (ResolutionUnit)ReadUInt16(reader, isBigEndian);
                        break;
                    }
                case 259 /*Compression*/:
                    {
                        compression = (CodecInfo)ReadUInt16(reader, isBigEndian);
                        break;
                    }
                case 258 /*BitsPerSample*/:
                    {
                        // count comes from the entry, so one depth is stored per sample.
                        bitsPerSample = ReadUInt16Array(reader, isBigEndian, count);
                        break;
                    }
                case 284 /*PlanarConfiguration*/:
                    {
                        planarConfiguration = (PlanarConfiguration)ReadUInt16(reader, isBigEndian);
                        break;
                    }
                case 277 /*SamplesPerPixel*/:
                    {
                        samplesPerPixel = ReadUInt16(reader, isBigEndian);
                        break;
                    }
                case 332 /*InkSet*/:
                    {
                        inkSet = (InkSet)ReadUInt16(reader, isBigEndian);
                        break;
                    }
                case 334 /*NumberOfInks*/:
                    {
                        numberOfInks = ReadUInt16(reader, isBigEndian);
                        break;
                    }
            }
        }
    }
    #endregion

    #region Auxillary Methods

    /// <summary>
    /// Checks TIFF validity by testing it's header.
    /// </summary>
    public static bool IsTiffHeader(byte[] stream)
    {
        // Open a temporary reader to verify the byte order marker.
        using (MemoryStream tempStream = new MemoryStream(stream))
        using (BinaryReader tempReader = new BinaryReader(tempStream))
        {
            // BinaryReader reads little-endian, but both markers are two equal bytes, so the check
            // does not depend on byte order. An array shorter than two bytes makes ReadInt16 throw
            // EndOfStreamException. Only the marker is checked here, not the 42.
            short byteOrder = tempReader.ReadInt16();
            return byteOrder == 0x4D4D /* MM marker*/|| byteOrder == 0x4949 /* II marker */;
        }
    }

    /// <summary>
    /// Reads a <see cref="ushort"/> (2-byte unsigned integer) with the appropriate endianness.
    /// </summary>
    /// <param name="reader">The reader.</param>
    /// <param name="isBigEndian">if set to <c>true</c> [is big endian].</param>
    private static ushort ReadUInt16(ReaderAdapter reader, bool isBigEndian)
    {
        // The reader returns big-endian values, and for little-endian files the bytes are swapped:
        // bytes 2A 00 read as 0x2A00 and become 0x002A.
        ushort value = reader.ReadBigEndianUInt16();
        if (!isBigEndian)
            value = BitUtil.ReverseUInt16(value);
        return value;
    }

    /// <summary>
    /// Reads a <see cref="uint"/> (4 byte integer) with the appropriate endianness.
    /// </summary>
    /// <param name="reader">The reader.</param>
    /// <param name="isBigEndian">if set to <c>true</c> [is big endian].</param>
    private static uint ReadUInt32(ReaderAdapter reader, bool isBigEndian)
    {
        uint value = reader.ReadBigEndianUInt32();
        if (!isBigEndian)
            value = BitUtil.ReverseUInt32(value);
        return value;
    }

    /// <summary>
    /// Retrieves an array of <see cref="ushort" />s with the appropriate endian-ness.
    /// </summary>
    /// <param name="reader">The reader.</param>
    /// <param name="isBigEndian">if set to <c>true</c> [is big endian].</param>
    /// <param name="count">The count.</param>
    /// <returns>Array of <see cref="ushort" />s.</returns>
    private static ushort[] ReadUInt16Array(ReaderAdapter reader, bool isBigEndian, uint count)
    {
        Stream baseStream = reader.GetBaseStream();
        long remaining = baseStream.Length - baseStream.Position;
        // Rejects counts that need more bytes than remain, at two bytes per value, before
        // allocating. A huge count from a corrupt file then throws EndOfStreamException instead of
        // creating a large array.
        if (remaining < 0 || count > remaining / 2)
            throw new EndOfStreamException();
        ushort[] values = new ushort[count];
        for (int i = 0; i < values.Length; i++)
            values[i] = ReadUInt16(reader, isBigEndian);
        return values;
    }

    /// <summary>
    /// Reads a <see cref="double" /> from two <see cref="uint" />s, with the appropriate endian-ness.
    /// </summary>
    /// <param name="reader">The reader.</param>
    /// <param name="isBigEndian">if set to <c>true</c> [is big endian].</param>
    private static double ReadRational(ReaderAdapter reader, bool isBigEndian)
    {
        uint a = ReadUInt32(reader, isBigEndian);
        uint b = ReadUInt32(reader, isBigEndian);
        // The fraction is kept. For example, 300/1 gives 300, and 1/2 gives 0.5. A zero
        // denominator gives 0.
        return b != 0 ? (double)a / b : 0;
    }

    /// <summary>
    /// Gets the width.
    /// </summary>
    public int GetWidth() => width != 0 ? (int)width : 100;

    /// <summary>
    /// Gets the height.
    /// </summary>
    public int GetHeight() => height != 0 ? (int)height : 100;

    /// <summary>
    /// Gets the horizontal resolution.
    /// </summary>
    public double GetXResolution() => xResolution;

    /// <summary>
    /// Gets the vertical resolution.
    /// </summary>
    public double GetYResolution() => yResolution;

    /// <summary>
    /// Indicates if file is supported.
    /// </summary>
    public bool IsSupported()
    {
        // A resolution unit other than none, inch or centimeter rejects the image before any color
        // check.
        if (resolutionUnit != ResolutionUnit.None && resolutionUnit != ResolutionUnit.Inch && resolutionUnit != ResolutionUnit.Centimeter)
            return false;

        // Passing any one of the color model checks is enough.
        return IsGrayscaleSupported() || IsGrayscaleDepthSupported() || IsPaletteSupported() || IsRgbSupported() || IsCmykSupported();
    }

    /// <summary>
    /// Bilevel and grayscale images pass here at any bit depth, including with the CCITT
    /// compressions.
    /// </summary>
    private bool IsGrayscaleSupported() => (photometric == PhotometricInterpretation.WhiteIsZero || photometric == PhotometricInterpretation.BlackIsZero) &&
                           (compression == CodecInfo.None || compression == CodecInfo.CcittRle || compression == CodecInfo.CcittFax3 || compression == CodecInfo.CcittFax4 || compression == CodecInfo.Lzw || compression == CodecInfo.PackBits);

    private bool IsGrayscaleDepthSupported() => (photometric == PhotometricInterpretation.WhiteIsZero || photometric == PhotometricInterpretation.BlackIsZero) && (
                               bitsPerSample[0] == 4 || bitsPerSample[0] == 8 || bitsPerSample[0] == 16) &&
                           (compression == CodecInfo.None || compression == CodecInfo.Lzw || compression == CodecInfo.PackBits);

    // 1bpp, 4 bpp, 8bpp
    private bool IsPaletteSupported() => photometric == PhotometricInterpretation.Palette && (
                               bitsPerSample[0] == 1 || bitsPerSample[0] == 4 || bitsPerSample[0] == 8) &&
                           (compression == CodecInfo.None || compression == CodecInfo.Lzw || compression == CodecInfo.PackBits);

    /// <summary>
    /// bitsPerSample.Length must equal samplesPerPixel, so RGB with SamplesPerPixel 3 needs three
    /// depths, such as [8, 8, 8].
    /// </summary>
    private bool IsRgbSupported() => photometric == PhotometricInterpretation.Rgb
                           && planarConfiguration == PlanarConfiguration.Chunky
                           && bitsPerSample.Length == samplesPerPixel
                           && HasUniformBitDepth() // for all components counts bits the same 
                           && (compression == CodecInfo.None || compression == CodecInfo.Lzw || compression == CodecInfo.OldJpeg || compression == CodecInfo.PackBits);

    /// <summary>
    /// CMYK needs the CMYK ink set with exactly four inks, chunky layout, and the same per-sample
    /// rules as RGB.
    /// </summary>
    private bool IsCmykSupported() => photometric == PhotometricInterpretation.Separated
                           && planarConfiguration == PlanarConfiguration.Chunky
                           && inkSet == InkSet.Cmyk
                           && numberOfInks == 4
                           && bitsPerSample.Length == samplesPerPixel
                           && HasUniformBitDepth()
                           && (compression == CodecInfo.None || compression == CodecInfo.Lzw || compression == CodecInfo.OldJpeg || compression == CodecInfo.PackBits);

    private bool HasUniformBitDepth()
    {
        // The first depth must be 8 or 16 and every other depth must match it: [8, 8, 8] passes,
        // while [8, 16, 8] and [4, 4, 4] fail.
        bool result = bitsPerSample[0] == 8 || bitsPerSample[0] == 16;
        for (int i = 0; i < bitsPerSample.Length; i++)
            result = result && bitsPerSample[i] == bitsPerSample[0];
        return result;
    }

    #endregion
}

/// <summary>
/// The font header table.
/// </summary>
internal sealed class FontHeadTable
{
    internal uint version;
    internal uint fontRevision;
    internal uint checksumAdjustment;
    internal uint magicNumber;
    internal ushort flags;
    internal ushort unitsPerEm;
    internal short createdHigh;
    internal short createdLow;
    internal short modifiedHigh;
    internal short modifiedLow;
    internal ushort macStyle;
    internal ushort lowestRecPpem;
    internal short fontDirectionHint;
    internal short indexToLocFormat;
    internal short glyphDataFormat;

    #region Constructors

    /// <summary>Reads an instance of this structure from a stream.</summary>
    /// <param name="stream">The stream to read from.</param>
    internal FontHeadTable(BinaryStreamReader stream)
    {
        // Fields are read in the order of the TrueType head table, so changing the sequence shifts
        // every later field.
        version = stream.ReadUInt32();
        // 65536 is 0x00010000, version 1.0 in 16.16 fixed point; any other value throws
        // NotSupportedException.
        if (version != 65536)
        {
            throw new NotSupportedException("libtiff MSB2LSB test");
        }
        fontRevision = stream.ReadUInt32();
        checksumAdjustment = stream.ReadUInt32();
        magicNumber = stream.ReadUInt32();
        // 0x5F0F3CF5 is the magic number the head table format requires; a mismatch throws.
        if (magicNumber != 0x5F0F3CF5)
        {
            throw new NotSupportedException("libtiff ccitt");
        }
        flags = stream.ReadUInt16();
        unitsPerEm = stream.ReadUInt16();
        // These four reads skip 16 bytes, which in the head layout are the created and modified
        // timestamps of eight bytes each.
        stream.ReadInt32();
        stream.ReadInt32();
        stream.ReadInt32();
        stream.ReadInt32();
        createdHigh = stream.ReadInt16();
        createdLow = stream.ReadInt16();
        modifiedHigh = stream.ReadInt16();
        modifiedLow = stream.ReadInt16();
        macStyle = stream.ReadUInt16();
        lowestRecPpem = stream.ReadUInt16();
        fontDirectionHint = stream.ReadInt16();
        indexToLocFormat = stream.ReadInt16();
        glyphDataFormat = stream.ReadInt16();
    }

    #endregion

    #region Auxillary Methods

    internal FontStyle3 GetMacStyleFlags()
    {
        int style = 0;
        // Bit 0 maps to 1 and bit 1 maps to 2, and other bits are dropped: macStyle 3 gives 3 and
        // macStyle 4 gives 0. In the head table these two bits mark bold and italic.
        style |= (macStyle & 1) != 0 ? 1 : 0;
        style |= (macStyle & 2) != 0 ? 2 : 0;
        return (FontStyle3)(style);
    }

    #endregion
}

internal sealed class ItemBindingBuilder : ContextualLookup
{
    private readonly IStyleResolver4 styleResolver;

    internal ItemBindingBuilder(MessageBase context, BuildOptions options, IStyleResolver4 styleResolver)
        : base(context, options)
    {
        this.styleResolver = styleResolver;
    }

    /// <summary>
    /// Builds one TypedCell per child, in the same order. Every child must report index value 2 and
    /// be an ItemGroup3; otherwise InvalidOperationException is thrown and Children keeps a partly
    /// filled array. No children gives an empty array.
    /// </summary>
    protected override void EnsureChildren()
    {
        ItemGroup3 group = default(ItemGroup3);

        // Sized before the loop, so Children[i] lines up with the context's i-th child.
        Children = new IBoundsCheck[Context.GetChildren().Count];

        for (int i = 0; i < Context.GetChildren().Count; i++)
        {
            if (Context.GetChildren()[i].GetIndexValue() == 2)
            {
                group = Context.GetChildren()[i] as ItemGroup3;
                if (group == null)
                {
                    throw new System.InvalidOperationException(string.Format(
                            "div [{0}]: there's no 'Line Separator' minor!",
                            Context.GetCode()));
                }

                // Each cell gets this builder's Scope and the shared style resolver.
                Children[i] = new TypedCell(group, Context, Scope, styleResolver);
                continue;
            }

            throw new System.InvalidOperationException(string.Format(
                    "Minor [{0}]: can't create 'Text highlighter' from \"{1}\" minor",
                    Context.GetCode(),
                    Context.GetChildren()[i].GetIndexValue()));
        }
    }
}

/// <summary>
/// Option element of a select list.
/// </summary>
[ComVisible(true)]
[Scriptable]
[Tag("HTMLOptionElement")]
[Scope(ElementKind.Html)]
internal sealed class OptionElement : DomElement
{
    /// <summary>
    /// True once selectedness holds a value, either copied from DefaultSelected or set through
    /// Selected. Until then Selected follows the attribute.
    /// </summary>
    private bool selectednessSet;

    private bool selectedness;

    /// <summary>
    /// The default value of the "selected" attribute indicates whether an HTML element is selected by default.
    /// </summary>
    [Tag("defaultSelected")]
    public bool DefaultSelected
    {
        get
        {
            OptionElement element = this;
            return Accessors.HasAttributeNode(element, Config2.CatalogKeys.CatalogKeySelected);
        }
        set
        {
            // Captures the current default before the attribute changes. An option whose
            // selectedness was never read or set therefore keeps the old default as its
            // selectedness.
            EnsureSelectedness();
            Accessors.ApplyAttribute(this, Config2.CatalogKeys.CatalogKeySelected, value);
        }
    }

    /// <summary>
    /// Helper function.
    /// </summary>
    private void EnsureSelectedness()
    {
        if (selectednessSet)
            return;
        selectedness = DefaultSelected;
        selectednessSet = true;
    }

    /// <summary>
    /// Returns the text of the element.
    /// </summary>
    [Tag("text")]
    public string Text
    {
        get
        {
            OptionElement optionElement = this;
            return optionElement.TextContent;
        }
    }

    /// <summary>
    /// Returns the index of the element.
    /// </summary>
    [Tag("index")]
    public int Index
    {
        get
        {
            // Always 0, whatever the position of the option.
            return 0;
        }
    }

    /// <summary>
    /// Sets/gets whether the option is disabled.
    /// </summary>
    [Tag("disabled")]
    public bool Disabled
    {
        get
        {
            OptionElement element = this;
            // Reports only whether the attribute exists.
            return Accessors.HasAttributeNode(element, Config2.CatalogKeys.CatalogKey042);
        }
        set
        {
            bool disabled = value;

            OptionElement element = this;
            Accessors.ApplyAttribute(element, Config2.CatalogKeys.CatalogKey042, disabled);
        }
    }

    /// <summary>
    /// Sets/gets the label of the option.
    /// </summary>
    [Tag("label")]
    public string Label
    {
        get
        {
            return GetAttribute(Config2.CatalogKeys.CatalogKeyLabel, string.Empty);
        }
        set
        {
            SetAttribute(Config2.CatalogKeys.CatalogKeyLabel, value);
        }
    }

    /// <summary>
    /// The selected attribute specifies that an option should be pre-selected when the page loads. 
    /// </summary>
    [Tag("selected")]
    public bool Selected
    {
        get
        {
            EnsureSelectedness();
            return selectedness;
        }
        set
        {
            // Marks selectedness as set, so later changes to DefaultSelected no longer affect
            // Selected.
            selectedness = value;
            selectednessSet = true;
        }
    }

    /// <summary>
    /// Sets/gets the values of the option.
    /// </summary>
    [Tag("value")]
    public string Value
    {
        get
        {
            return GetAttribute(Config2.CatalogKeys.CatalogKey040, string.Empty);
        }
        set
        {
            SetAttribute(Config2.CatalogKeys.CatalogKey040, value);
        }
    }
}
