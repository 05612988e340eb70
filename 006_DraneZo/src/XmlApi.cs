/*
 * Reads the fixed-size header and tag table of a big-endian profile and decodes tag bodies lazily;
 * several small model types sit alongside it. IccProfile.Load wraps the stream in a
 * BigEndianReader6 and parses the header. FindTag then searches the tag list and, on first access,
 * seeks that same reader to the tag's start to build and cache its record, so the stream must stay
 * open until the needed tags are read. Rewrite loads a profile only to check its version, copies
 * the source from SignatureOffset into the target and stores 2 at VersionOffset.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

/// <summary>
/// Keeps the reader after Load so tags can be decoded later, until Release clears it.
/// </summary>
internal sealed class IccProfile
{
    private BigEndianReader6 reader;

    private FrameHeader3 header;

    /// <summary>
    /// One binding per tag-table record, in file order; a binding whose state is still null is
    /// decoded by FindTag and then cached.
    /// </summary>
    private readonly List<OwnerBinding> tags;

    public IccProfile()
    {
        reader = null;
        header = default(FrameHeader3);
        tags = new List<OwnerBinding>();
    }

    /// <summary>
    /// File.Create does not create directories, so any missing parent directory is created first.
    /// Both open FileStreams then go to the FileStream overload, and both files are closed on
    /// return or on an exception.
    /// </summary>
    public static void Rewrite(string sourcePath, string targetPath)
    {
        using (FileStream source = File.OpenRead(sourcePath))
        {
            string directory = Path.GetDirectoryName(targetPath);
            if (!string.IsNullOrEmpty(directory) && !Directory.Exists(directory))
            {
                Directory.CreateDirectory(directory);
            }
            using (FileStream target = File.Create(targetPath))
            {
                Rewrite(source, target);
            }
        }
    }

    /// <summary>
    /// Load leaves the source positioned after the tag table, which is why it is seeked back before
    /// copying. A Version below the fixed minimum throws ArgumentException before anything is
    /// written. Both streams must be seekable, otherwise Seek throws NotSupportedException.
    /// </summary>
    public static void Rewrite(FileStream source, FileStream target)
    {
        IccProfile profile = new IccProfile();
        profile.Load(source);
        if (profile.header.Version < 67108864u)
        {
            throw new ArgumentException(StringDecoder2.GetString(1580214819));
        }
        source.Seek(BinaryHeaderWriter.SignatureOffset, SeekOrigin.Begin);
        byte[] buffer = new byte[32768];
        int read;
        // Read returns 0 only at end of stream, so a partial final block is written using the
        // count actually read.
        while ((read = source.Read(buffer, 0, buffer.Length)) > 0)
        {
            target.Write(buffer, 0, read);
        }
        // The uint 2 goes in as four bytes at VersionOffset of the target, replacing whatever the
        // copy placed there if the copy reached that far.
        target.Seek(BinaryHeaderWriter.VersionOffset, SeekOrigin.Begin);
        new BinaryWriter(target).Write(2u);
    }

    /// <summary>
    /// Same steps as the FileStream overload, for any seekable streams. The path-based Rewrite
    /// binds to the FileStream overload instead, because overload resolution prefers the more
    /// specific parameter type.
    /// </summary>
    public static void Rewrite(Stream source, Stream target)
    {
        IccProfile profile = new IccProfile();
        profile.Load(source);
        if (profile.header.Version < 67108864u)
        {
            throw new ArgumentException(StringDecoder2.GetString(1580214819));
        }
        source.Seek(BinaryHeaderWriter.SignatureOffset, SeekOrigin.Begin);
        byte[] buffer = new byte[32768];
        int read;
        while ((read = source.Read(buffer, 0, buffer.Length)) > 0)
        {
            target.Write(buffer, 0, read);
        }
        target.Seek(BinaryHeaderWriter.VersionOffset, SeekOrigin.Begin);
        new BinaryWriter(target).Write(2u);
    }

    /// <summary>
    /// Replaces any earlier reader and re-parses the header. ReadHeader clears the tag list first,
    /// so calling Load a second time does not append to the first list.
    /// </summary>
    public void Load(Stream stream)
    {
        reader = new BigEndianReader6(stream);
        ReadHeader();
    }

    /// <summary>
    /// Records already cached stay reachable through FindTag, but a tag not yet decoded needs the
    /// reader, so fetch those before calling this.
    /// </summary>
    public void Release()
    {
        reader = null;
    }

    private void WriteHeader(FileStream stream)
    {
        stream.Seek(BinaryHeaderWriter.SignatureOffset, SeekOrigin.Begin);
        stream.WriteByte((byte)header.Size);
        stream.Seek(BinaryHeaderWriter.PreferredCmmOffset, SeekOrigin.Begin);
        stream.WriteByte((byte)header.PreferredCmm);
        stream.Seek(BinaryHeaderWriter.VersionOffset, SeekOrigin.Begin);
        stream.WriteByte((byte)header.Version);
        stream.Seek(BinaryHeaderWriter.DeviceClassOffset, SeekOrigin.Begin);
        stream.WriteByte((byte)header.DeviceClass);
        stream.Seek(BinaryHeaderWriter.LengthOffset, SeekOrigin.Begin);
        stream.WriteByte((byte)header.DataColorSpace);
        stream.Seek(BinaryHeaderWriter.ChecksumOffset, SeekOrigin.Begin);
        stream.WriteByte((byte)header.ConnectionSpace);
        stream.Seek(BinaryHeaderWriter.TimestampOffset, SeekOrigin.Begin);
        BinaryWriter binaryWriter = new BinaryWriter(stream);
        binaryWriter.Write((short)header.Created.Year);
        binaryWriter.Write((short)header.Created.Month);
        binaryWriter.Write((short)header.Created.Day);
        binaryWriter.Write((short)header.Created.Hour);
        binaryWriter.Write((short)header.Created.Minute);
        binaryWriter.Write((short)header.Created.Second);
        stream.Seek(BinaryHeaderWriter.FileSignatureOffset, SeekOrigin.Begin);
        stream.WriteByte((byte)header.FileSignature);
        stream.Seek(BinaryHeaderWriter.PlatformOffset, SeekOrigin.Begin);
        stream.WriteByte((byte)header.Platform);
        stream.Seek(BinaryHeaderWriter.HeightOffset, SeekOrigin.Begin);
        stream.WriteByte((byte)header.Flags);
        stream.Seek(BinaryHeaderWriter.DepthOffset, SeekOrigin.Begin);
        stream.WriteByte((byte)header.Manufacturer);
        stream.Seek(BinaryHeaderWriter.PitchOffset, SeekOrigin.Begin);
        stream.WriteByte((byte)header.Model);
        stream.Seek(BinaryHeaderWriter.XOffset, SeekOrigin.Begin);
        stream.Seek(BinaryHeaderWriter.YOffset, SeekOrigin.Begin);
        stream.Seek(BinaryHeaderWriter.ZOffset, SeekOrigin.Begin);
        stream.WriteByte((byte)header.RenderingIntent);
        stream.Seek(BinaryHeaderWriter.ExtraOffset, SeekOrigin.Begin);
        stream.Seek(BinaryHeaderWriter.PaddingOffset, SeekOrigin.Begin);
        stream.WriteByte((byte)header.Creator);
        stream.Seek(BinaryHeaderWriter.EndOffset, SeekOrigin.Begin);
    }

    /// <summary>
    /// Fields are read strictly in file order, since each read advances the reader. Six 32-bit
    /// values (24 bytes), six 16-bit date parts (12), eight more 32-bit values and one 64-bit value
    /// (40), a 12-byte illuminant, a 16-byte id and 28 reserved bytes add up to 128 bytes. The
    /// 32-bit tag count follows.
    /// </summary>
    private void ReadHeader()
    {
        header.Size = reader.ReadUInt32BigEndian();
        header.PreferredCmm = reader.ReadUInt32BigEndian();
        header.Version = reader.ReadUInt32BigEndian();
        header.DeviceClass = (DeviceClass)reader.ReadUInt32BigEndian();
        header.DataColorSpace = (ColorSpaceSignature)reader.ReadUInt32BigEndian();
        header.ConnectionSpace = (ColorSpaceSignature)reader.ReadUInt32BigEndian();
        header.Created.Year = reader.ReadUInt16BigEndian();
        header.Created.Month = reader.ReadUInt16BigEndian();
        header.Created.Day = reader.ReadUInt16BigEndian();
        header.Created.Hour = reader.ReadUInt16BigEndian();
        header.Created.Minute = reader.ReadUInt16BigEndian();
        header.Created.Second = reader.ReadUInt16BigEndian();
        header.FileSignature = reader.ReadUInt32BigEndian();
        header.Platform = (VendorTag)reader.ReadUInt32BigEndian();
        header.Flags = (MetadataInfo)reader.ReadUInt32BigEndian();
        header.Manufacturer = reader.ReadUInt32BigEndian();
        header.Model = reader.ReadUInt32BigEndian();
        header.Attributes = (ModeInfo)reader.ReadUInt64BigEndian();
        header.RenderingIntent = (ColorIntent)reader.ReadUInt32BigEndian();
        // Each component is the raw 32-bit value divided by 65536, so a raw 98304 becomes 1.5f.
        header.Illuminant.X = reader.ReadUInt32BigEndian() / 65536f;
        header.Illuminant.Y = reader.ReadUInt32BigEndian() / 65536f;
        header.Illuminant.Z = reader.ReadUInt32BigEndian() / 65536f;
        header.Creator = reader.ReadUInt32BigEndian();
        header.ProfileId = reader.ReadBytes(16);
        header.Reserved = reader.ReadBytes(28);
        // These checks run only after the whole header is consumed. The signature must equal one
        // fixed constant and the rendering intent must be one of the four listed values; otherwise
        // InvalidFormatException is thrown and no tags are read.
        if (header.FileSignature != 1633907568u)
        {
            throw new InvalidFormatException();
        }
        if (header.RenderingIntent != ColorIntent.AbsoluteColorimetric &&
            header.RenderingIntent != ColorIntent.Perceptual &&
            header.RenderingIntent != ColorIntent.RelativeColorimetric &&
            header.RenderingIntent != ColorIntent.Saturation)
        {
            throw new InvalidFormatException(string.Format(StringDecoder2.GetString(1580214998), header.RenderingIntent));
        }
        // Each table record is 12 bytes (signature, start, end); a count of 0 leaves the list
        // empty.
        tags.Clear();
        PositionInfo2 entry = default(PositionInfo2);
        uint count = reader.ReadUInt32BigEndian();
        // The int counter and uint count are both widened to long for the comparison, so it cannot
        // wrap.
        for (int i = 0; i < count; i++)
        {
            entry.source = (IccTagSignature)reader.ReadUInt32BigEndian();
            entry.start = reader.ReadUInt32BigEndian();
            entry.end = reader.ReadUInt32BigEndian();
            tags.Add(new OwnerBinding(entry));
        }
    }

    /// <summary>
    /// Linear search that returns the first tag whose signature matches, or null when none does; a
    /// later duplicate is never reached. The record is decoded on first request and cached in the
    /// binding, so later calls return the same object without touching the reader.
    /// </summary>
    internal RecordEntry4 FindTag(IccTagSignature signature)
    {
        OwnerBinding match = null;
        foreach (OwnerBinding tag in tags)
        {
            if (tag.GetOwner().source != signature)
            {
                continue;
            }
            match = tag;
            break;
        }
        if (match == null)
        {
            return null;
        }
        if (match.GetState() == null)
        {
            LoadTag(match);
        }
        return match.GetState();
    }

    /// <summary>
    /// Reads the 32-bit type at the tag's start so RecordEntry4.Create can pick the record kind. It
    /// then seeks back so Deserialize reads the tag from its first byte, type field included.
    /// </summary>
    private void LoadTag(OwnerBinding tag)
    {
        reader.SetPosition(tag.GetOwner().start);
        RecordEntry4 entry = RecordEntry4.Create((ChunkTag)reader.ReadUInt32BigEndian());
        reader.SetPosition(tag.GetOwner().start);
        entry.Deserialize(reader);
        IccTagSignature signature = tag.GetOwner().source;
        // The range tests use the enum's numeric values, so any signature valued between the two
        // bounds inclusive qualifies. A-to-B tables get (DataColorSpace, ConnectionSpace), B-to-A
        // tables get the reverse pair, and only records that are a TableStyleBase are touched.
        if (signature >= IccTagSignature.AToB0 && signature <= IccTagSignature.AToB2)
        {
            TableStyleBase table = entry as TableStyleBase;
            if (table != null)
            {
                table.SetDataKinds(Header().DataColorSpace, Header().ConnectionSpace);
            }
        }
        else if (signature >= IccTagSignature.BToA0 && signature <= IccTagSignature.BToA2)
        {
            TableStyleBase table = entry as TableStyleBase;
            if (table != null)
            {
                table.SetDataKinds(Header().ConnectionSpace, Header().DataColorSpace);
            }
        }
        // The record is cached last, so if Create or Deserialize throws, the state stays null and
        // the next FindTag tries again.
        tag.SetState(entry);
    }

    internal FrameHeader3 Header()
    {
        return header;
    }

    /// <summary>
    /// These three tests each compare DataColorSpace alone with one signature; ConnectionSpace
    /// plays no part.
    /// </summary>
    public bool IsCmyk()
    {
        return header.DataColorSpace == ColorSpaceSignature.CmykData;
    }

    public bool IsRgb()
    {
        return header.DataColorSpace == ColorSpaceSignature.RgbData;
    }

    public bool IsGray()
    {
        return header.DataColorSpace == ColorSpaceSignature.GrayData;
    }
}

/// <summary>
/// A target passes when GetSize() is at least GetLimit(), the equal case included. With a limit of
/// 10, sizes 10 and 11 pass and 9 fails.
/// </summary>
internal sealed class SizeFilter : FilterRule
{
    public override bool IsWithinLimit(ValueContext context)
    {
        int size = context.GetTarget().GetSize();
        return size >= GetLimit();
    }
}

/// <summary>
/// Exposes paintType and uri under the Tag names shown. Their setters are private, so code outside
/// this class can only read them.
/// </summary>
[Scriptable]
[Tag("SVGPaint")]
internal sealed class SvgPaint : SvgColor
{
    private ushort paintType;
    private string uri;

    [Tag("paintType")]
    internal ushort PaintType
    {
        get
        {
            return paintType;
        }
        private set
        {
            paintType = value;
        }
    }

    [Tag("uri")]
    internal string Uri
    {
        get
        {
            return uri;
        }
        private set
        {
            uri = value;
        }
    }

    [Tag("setUri")]
    public void SetUri(string uri)
    {
    }

    [Tag("setPaint")]
    public void SetPaint(ushort paintType, string uri, string rgbColor, string iccColor)
    {
    }
}

/// <summary>
/// UpdateValue writes the new value into BaseVal of the predicate returned by GetTypedValue rather
/// than replacing that predicate, so anything holding a reference to it sees the change.
/// </summary>
internal sealed class BoolAnimatedValue : ConverterBase4<BoolPredicate, bool>
{
    protected override BoolPredicate Create(bool value, Func<bool, bool> converter)
    {
        return new BoolPredicate(value, converter);
    }

    protected override void UpdateValue(bool value)
    {
        BoolPredicate predicate = GetTypedValue();
        predicate.BaseVal = value;
    }
}

internal sealed class IndexOperand2 : NumberFormatterBase
{
    private int index;

    public override string GetKey()
    {
        return StringDecoder2.GetString(1581198187);
    }

    public int GetIndex()
    {
        return index;
    }

    public void SetIndex(int value)
    {
        index = value;
    }

    /// <summary>
    /// Drops the first two characters and the last one: "ab17c" gives Substring(2, 2), which is
    /// "17", so index becomes 17. Text shorter than three characters throws
    /// ArgumentOutOfRangeException, and a non-numeric middle throws FormatException; in both cases
    /// index keeps its old value.
    /// </summary>
    public override int Parse(string text)
    {
        index = int.Parse(text.Substring(2, text.Length - 1 - 2));
        return index;
    }

    /// <summary>
    /// Zero, negative values and anything above 32767 are skipped with no error; only indexes 1
    /// through 32767 reach the writer.
    /// </summary>
    public override void Accept(IGraphicsContext3 context)
    {
        if (index <= 0 || index > 32767)
        {
            return;
        }
        context.GetWriter().WriteBytes(GetBytes());
    }

    public override string ToString()
    {
        // Starts from DefaultLabel and appends a decoded template in which every occurrence of a
        // decoded placeholder is replaced by the index in decimal.
        StringBuilder stringBuilder = new StringBuilder(NumberFormatterBase.DefaultLabel);
        string text = StringDecoder2.GetString(1581198205);
        string oldValue = StringDecoder2.GetString(1580711850);
        stringBuilder.Append(text.Replace(oldValue, index.ToString()));
        return stringBuilder.ToString();
    }
}

/// <summary>
/// Forwards calls to a non-generic IEnumerator, and subclasses reach that enumerator through Inner.
/// CurrentItem is meaningful only after Advance has returned true. Reset throws
/// NotSupportedException for enumerators that do not support it, such as those produced by C#
/// iterator blocks.
/// </summary>
internal class EnumeratorWrapper
{
    private readonly IEnumerator inner;

    public EnumeratorWrapper(IEnumerator enumerator)
    {
        inner = enumerator;
    }

    public bool Advance()
    {
        return inner.MoveNext();
    }

    public void Reset()
    {
        inner.Reset();
    }

    public object CurrentItem()
    {
        return inner.Current;
    }

    protected IEnumerator Inner()
    {
        return inner;
    }
}

/// <summary>
/// Holds a name, path, options and context supplied at construction; each can be replaced through
/// its setter without any check.
/// </summary>
[ComVisible(true)]
[Scope(ElementKind.Class)]
internal sealed class ResourceEntry8
{
    private ProfileContext context;
    private ProfileOptions options;
    private string name;
    private string path;

    public ResourceEntry8(string name, string path, ProfileOptions options, ProfileContext context)
    {
        this.name = name;
        this.path = path;
        this.options = options;
        this.context = context;
    }

    public string GetName()
    {
        return name;
    }

    public void SetName(string value)
    {
        name = value;
    }

    public string GetPath()
    {
        return path;
    }

    public void SetPath(string value)
    {
        path = value;
    }

    public ProfileOptions GetOptions()
    {
        return options;
    }

    public void SetOptions(ProfileOptions value)
    {
        options = value;
    }

    public ProfileContext GetContext()
    {
        return context;
    }

    public void SetContext(ProfileContext value)
    {
        context = value;
    }
}

/// <summary>
/// Serializable node with a label, an AccessorKind and three TypeNode links, all settable.
/// </summary>
[Serializable]
internal sealed class Node11 : TypeNode
{
    private string label;
    private TypeNode left;
    private AccessorKind info;
    private TypeNode right;
    private TypeNode extra;

    public string GetLabel()
    {
        return label;
    }

    public void SetLabel(string value)
    {
        label = value;
    }

    public TypeNode GetLeft()
    {
        return left;
    }

    public void SetLeft(TypeNode value)
    {
        left = value;
    }

    public AccessorKind GetInfo()
    {
        return info;
    }

    public void SetInfo(AccessorKind value)
    {
        info = value;
    }

    public TypeNode GetRight()
    {
        return right;
    }

    public void SetRight(TypeNode value)
    {
        right = value;
    }

    public TypeNode GetExtra()
    {
        return extra;
    }

    public void SetExtra(TypeNode value)
    {
        extra = value;
    }

    /// <summary>
    /// Accept double-dispatches to the visitor's VisitIndexer with this node. DebuggerStepThrough
    /// keeps the debugger from stopping inside this method while stepping.
    /// </summary>
    [DebuggerStepThrough]
    public override void Accept(IElementVisitor visitor)
    {
        visitor.VisitIndexer(this);
    }

    /// <summary>
    /// Both copy methods take other's left link by reference into this node and leave other
    /// unchanged; a null other throws NullReferenceException.
    /// </summary>
    internal void CopyLeftToExtra(Node11 other)
    {
        SetExtra(other.GetLeft());
    }

    internal void CopyLeftToRight(Node11 other)
    {
        SetRight(other.GetLeft());
    }
}

/// <summary>
/// Mutable pair of horizontal and vertical floats, both 0 until set.
/// </summary>
internal sealed class Offset2D
{
    private float horizontal;
    private float vertical;

    public float GetHorizontal()
    {
        return horizontal;
    }

    public void SetHorizontal(float value)
    {
        horizontal = value;
    }

    public float GetVertical()
    {
        return vertical;
    }

    public void SetVertical(float value)
    {
        vertical = value;
    }
}
