using System;
using System.Diagnostics;

/// <summary>
/// Header fields parsed from a byte buffer. Fields that default to uint.MaxValue keep that value
/// unless assigned, and the parsing constructor below assigns only some of them, so the SectorIndex
/// fields keep their defaults after parsing.
/// </summary>
internal sealed class FileHeader : ArchiveEntryBase
{
    public string DocumentName;
    public ushort Version;
    public ushort Signature;
    public ushort ReservedCode;
    public ushort ChecksumFlag;
    public uint ContentOffset;
    public uint SectionOffset;
    public uint SectionSize;
    public uint SectorSize;
    public uint ShortSectorSize;
    public uint SectorTableCount;
    public uint Flags;
    public uint RootStart;
    public uint DirectoryStart;
    public uint FatStart = uint.MaxValue;
    public uint MiniFatStart = uint.MaxValue;
    public uint DifatStart = uint.MaxValue;
    public uint RangeStart = uint.MaxValue;
    public uint RangeEnd = uint.MaxValue;
    public uint TrailerSize;
    public uint MiniStreamStart;
    public uint ContentOffsetCopy;
    public uint ExtendedCount;
    public uint ExtendedStart;
    public uint ExtendedSize;
    public CodePageValue CodePage = CodePageValue.Utf8;
    public uint ExtendedFlags;
    public uint DefaultWidth = 8u;
    public uint SectorIndexA = uint.MaxValue;
    public uint SectorIndexB = uint.MaxValue;
    public uint SectorIndexC = uint.MaxValue;
    public uint SectorIndexD = uint.MaxValue;
    public uint SectorIndexE = uint.MaxValue;
    public uint SectorIndexF = uint.MaxValue;
    public uint SectorIndexG = uint.MaxValue;
    public uint SectorIndexH = uint.MaxValue;
    public uint SectorIndexI = uint.MaxValue;
    public uint SectorIndexJ = uint.MaxValue;
    public uint SectorIndexK = uint.MaxValue;
    public uint TableStart;
    public uint TableSize;
    public uint TableCount;
    public uint TableFlags;
    public uint TableIndex;
    public uint SectorIndexL = uint.MaxValue;
    public uint TableLength;
    public uint TableOffset;
    public uint TableEntry;
    public uint TableMarker;
    public HeaderInfo2 Header;
    public uint Reserved1;
    public uint Reserved2;
    public uint Reserved3;
    public uint Reserved4;
    public uint Reserved5;
    public uint Reserved6;
    public uint Reserved7;
    public uint Reserved8;
    public uint SectorIndexM = uint.MaxValue;
    public uint SectorIndexN = uint.MaxValue;
    public uint Reserved9;
    public uint Reserved10;
    public uint Reserved11;
    public uint Reserved12;
    public uint Reserved13;
    public uint SectorIndexO = uint.MaxValue;
    public uint Reserved14;
    public uint SectorIndexP = uint.MaxValue;
    public uint Reserved15;
    public uint SectorIndexQ = uint.MaxValue;
    public uint Reserved16;
    public uint Reserved17;
    public uint Reserved18;
    public uint SectorIndexR = uint.MaxValue;
    public uint Reserved19;
    public uint SectorIndexS = uint.MaxValue;
    public uint SectorIndexT = uint.MaxValue;
    public FlagKind FlagKindValue = FlagKind.Normal;
    public uint SectorIndexU = uint.MaxValue;
    public uint SectorIndexV = uint.MaxValue;
    public uint SectorIndexW = uint.MaxValue;
    public uint Reserved20;
    public uint SectorIndexX = uint.MaxValue;
    public uint Reserved21;
    public PropertyTableReader PropertyBag;

    public FileHeader()
    {
    }

    /// <summary>
    /// Every multi-byte field is read big-endian at a fixed offset, and those reads reach up to
    /// byte 263. Only the name range and the property-bag range are checked with CheckRange before
    /// use.
    /// </summary>
    public FileHeader(byte[] c) : base(StringTable.GetString(-301269911), c)
    {
        System.Text.Encoding.ASCII.GetString(c, 16, 4);
        this.Version = BinaryHelper2.ReadUInt16BE(c, 8);
        this.Signature = BinaryHelper2.ReadUInt16BE(c, 0);
        // ExtendedCount and ExtendedStart are read only when the 16-bit value at offset 0 equals
        // 17480. Otherwise they stay 0.
        if (this.Signature == (ushort)17480)
        {
            this.ExtendedCount = BinaryHelper2.ReadUInt32BE(c, 112);
            this.ExtendedStart = BinaryHelper2.ReadUInt32BE(c, 116);
        }
        this.ContentOffset = BinaryHelper2.ReadUInt32BE(c, 20);
        this.SectionOffset = BinaryHelper2.ReadUInt32BE(c, 24);
        this.SectionSize = BinaryHelper2.ReadUInt32BE(c, 28);
        this.SectorSize = BinaryHelper2.ReadUInt32BE(c, 32);
        this.ShortSectorSize = BinaryHelper2.ReadUInt32BE(c, 36);
        uint nameOffset = BinaryHelper2.ReadUInt32BE(c, 84);
        uint nameLength = BinaryHelper2.ReadUInt32BE(c, 88);
        // The range check runs in long arithmetic before the uint offset and length are cast to
        // int. An out-of-range or huge name field therefore raises the file-format exception
        // rather than failing inside GetString.
        FileHeader.CheckRange(c, (long)nameOffset, (long)nameLength);
        this.DocumentName = System.Text.Encoding.UTF8.GetString(c, (int)nameOffset, (int)nameLength);
        this.Flags = BinaryHelper2.ReadUInt32BE(c, 128);
        // Flag bit 64 marks a property bag. Its 4-byte length sits at ContentOffset+20, while the
        // bag bytes start at ContentOffset+16, so the length field lies inside the sliced bag.
        // Example: ContentOffset 200 and length 50 check bytes 200..223, read the length at 220
        // and slice bytes 216..265.
        if (((int)this.Flags & 64) > 0)
        {
            // This check guarantees the length read at ContentOffset+20 is inside the buffer,
            // which also keeps the int cast on the next line in range.
            FileHeader.CheckRange(c, (long)this.ContentOffset, 24L);
            uint bagLength = BinaryHelper2.ReadUInt32BE(c, (int)this.ContentOffset + 20);
            FileHeader.CheckRange(c, (long)this.ContentOffset + 16L, (long)bagLength);
            byte[] array = BinaryHelper2.SliceBytes(c, (long)((ulong)this.ContentOffset + 16UL), (long)((ulong)bagLength));
            this.PropertyBag = new PropertyTableReader(array);
        }
        // The 16-bit code at offset 12 must be zero, and the exception message appends the
        // rejected value. The check runs after the name and bag are parsed, so a bad name range is
        // reported first.
        this.ReservedCode = BinaryHelper2.ReadUInt16BE(c, 12);
        if (this.ReservedCode != 0)
        {
            throw new Aspose.Cells.CellsException(Aspose.Cells.ExceptionType.FileFormat, StringTable.GetString(-301269921) + this.ReservedCode.ToString());
        }
        this.RootStart = BinaryHelper2.ReadUInt32BE(c, 108);
        this.DirectoryStart = BinaryHelper2.ReadUInt32BE(c, 80);
        this.FatStart = BinaryHelper2.ReadUInt32BE(c, 244);
        this.DifatStart = BinaryHelper2.ReadUInt32BE(c, 252);
        this.MiniFatStart = BinaryHelper2.ReadUInt32BE(c, 248);
        this.RangeStart = BinaryHelper2.ReadUInt32BE(c, 260);
        this.RangeEnd = BinaryHelper2.ReadUInt32BE(c, 192);
        this.TrailerSize = BinaryHelper2.ReadUInt32BE(c, 196);
        // ContentOffsetCopy re-reads offset 20, the same bytes as ContentOffset.
        this.ContentOffsetCopy = BinaryHelper2.ReadUInt32BE(c, 20);
        this.MiniStreamStart = BinaryHelper2.ReadUInt32BE(c, 104);
        this.ChecksumFlag = BinaryHelper2.ReadUInt16BE(c, 242);
    }

    /// <summary>
    /// The comparison is written as length &gt; c.Length - offset in long, so offset plus length
    /// cannot overflow. A zero length at offset == c.Length passes. Example: with a 100-byte
    /// buffer, offset 90 and length 10 pass, but length 11 throws.
    /// </summary>
    private static void CheckRange(byte[] c, long offset, long length)
    {
        if (offset < 0L || length < 0L || offset > (long)c.Length || length > (long)c.Length - offset)
        {
            throw new Aspose.Cells.CellsException(Aspose.Cells.ExceptionType.FileFormat, "Invalid file header.");
        }
    }

    /// <summary>
    /// Returns string property 100 from the bag. It returns an empty string when no bag was parsed
    /// (flag bit 64 clear) or the key is absent.
    /// </summary>
    public string GetDocumentTitle()
    {
        if (this.PropertyBag != null && this.PropertyBag.StringProperties.ContainsKey(100))
        {
            return (string)this.PropertyBag.StringProperties[100];
        }
        return string.Empty;
    }
}

/// <summary>
/// Holds SeriesChartPart items. The accessors cast the inherited context, owner and list entries,
/// so they throw InvalidCastException if those hold other types.
/// </summary>
internal sealed class ItemCollection8 : ItemCollection6
{
    internal ItemCollection8(ChartElement parent, DataPoint eCmd) : base(parent, eCmd)
    {
    }

    internal ChartContext2 GetItemType()
    {
        return (ChartContext2)this.context;
    }

    public ChartSeries GetOwnerType()
    {
        return (ChartSeries)this.owner;
    }

    internal SeriesChartPart GetItemAt(int i)
    {
        return (SeriesChartPart)this.InnerList[i];
    }

    /// <summary>
    /// Builds a new part from c, appends it, and returns its index as the new count minus one.
    /// Example: with 3 items already present it returns 3.
    /// </summary>
    public override int GetPriority(ItemValue c)
    {
        SeriesChartPart part = new SeriesChartPart((ChartContext2)this.context, this);
        part.Initialize(c);
        this.InnerList.Add(part);
        return this.InnerList.Count - 1;
    }

    internal System.Collections.IList GetInnerList()
    {
        return this.InnerList;
    }

    /// <summary>
    /// The same part is initialized first from strDef and then from strArgs before it is appended.
    /// The return value is the new index, as in GetPriority.
    /// </summary>
    public int AddItemWithName(ItemValue strDef, string strArgs)
    {
        SeriesChartPart part = new SeriesChartPart((ChartContext2)this.context, this);
        part.Initialize(strDef);
        part.Initialize(strArgs);
        this.InnerList.Add(part);
        return this.InnerList.Count - 1;
    }

    /// <summary>
    /// Sorts a separate ArrayList holding the same items, so InnerList order is left unchanged and
    /// indices returned by the add methods stay valid. ArrayList.Sort is not stable, so equal items
    /// may come back in any order.
    /// </summary>
    public System.Collections.ArrayList GetSortedItems()
    {
        System.Collections.ArrayList arrayList = new System.Collections.ArrayList();
        arrayList.AddRange(this.InnerList);
        EntryComparer icmp = new EntryComparer();
        arrayList.Sort(icmp);
        return arrayList;
    }
}

internal sealed class EncodedBlock2 : BinaryWritable
{
    /// <summary>
    /// Filled once from the source by ReadAll in the constructor. WriteContent writes this field
    /// directly.
    /// </summary>
    private readonly byte[] payload;

    internal EncodedBlock2(BlockKey c, BlockSource d) : this(c, d, false)
    {
    }

    internal EncodedBlock2(BlockKey c, BlockSource d, bool r) : base(c, r)
    {
        this.payload = d.ReadAll();
    }

    public BlockKey GetKey()
    {
        return this.GetBlockKey();
    }

    public byte[] GetPayload()
    {
        // Returns ArrayCopier.Copy of the payload rather than the field itself.
        return ArrayCopier.Copy(this.payload);
    }

    public override void WriteContent(EncodingWriter c)
    {
        c.WriteBlock(this.GetBlockType(), this.GetBlockKey(), this.payload);
    }
}

[AttributeUsage(AttributeTargets.Class |
    AttributeTargets.Property |
    AttributeTargets.Field |
    AttributeTargets.Event |
    AttributeTargets.Parameter |
    AttributeTargets.GenericParameter |
    AttributeTargets.ReturnValue, AllowMultiple = false, Inherited = false)]
[DataFlag]
internal sealed class EmbeddedDataAttribute : Attribute
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public readonly byte[] Data;

    /// <summary>
    /// Wraps the single byte in a one-element array so Data is always an array.
    /// </summary>
    public EmbeddedDataAttribute(byte b) : base()
    {
        this.Data = new byte[] {
            b
        };
    }

    public EmbeddedDataAttribute(byte[] b)
    {
        // Stores the given array reference as is.
        this.Data = b;
    }
}

internal sealed class NameInfo
{
    internal string PrimaryText;
    internal string SecondaryText;
    internal string TertiaryText;
}

/// <summary>
/// Accepts text whose length is at most maxLength. Where and Filter ignore their argument and
/// return a fresh validator with the same limit.
/// </summary>
internal sealed class MaxLengthValidator : IQueryBuilder, IComparableName
{
    private readonly int maxLength;

    public MaxLengthValidator(int c) : base()
    {
        this.maxLength = c;
    }

    public IQueryBuilder Where(string c)
    {
        return new MaxLengthValidator(this.maxLength);
    }

    public IQueryBuilder Filter(StringValue2 c)
    {
        return new MaxLengthValidator(this.maxLength);
    }

    public bool IsValidText(string c)
    {
        return c.Length <= this.maxLength;
    }

    public bool IsActive()
    {
        return true;
    }

    public string Label()
    {
        // Produces maxLength question marks. A negative limit makes the string constructor throw
        // ArgumentOutOfRangeException.
        return new string('?', this.maxLength);
    }

    public bool Matches(StringValue2 c)
    {
        return c.GetText().Length <= this.maxLength;
    }

    /// <summary>
    /// Returns -1 when the text is longer than the limit and 0 otherwise. Example: limit 5 and
    /// "abcdef" gives 5 - 6 = -1, so -1.
    /// </summary>
    public int IndexOfName(string c)
    {
        if (this.maxLength - c.Length < 0)
        {
            return -1;
        }
        return 0;
    }

    public int CountMatches(StringValue2 c)
    {
        if (this.maxLength - c.GetText().Length < 0)
        {
            return -1;
        }
        return 0;
    }
}

internal sealed class KeyBlockBuilder : TaggedBlock
{
    /// <summary>
    /// The tag and size are set before BuildKeyBlock, which sizes Data from GetSize, giving 226
    /// bytes.
    /// </summary>
    internal KeyBlockBuilder()
    {
        base.SetTag(146);
        base.SetSize(226);
    }

    /// <summary>
    /// Colors must hold at least 64 entries. Data[0] is 56, which equals the number of entries the
    /// loop writes (indices 8 through 63), and Data[1] stays zero.
    /// </summary>
    internal void BuildKeyBlock(ColorPalette2 f1)
    {
        int[] colors = f1.Colors;
        this.Data = new byte[(int)base.GetSize()];
        this.Data[0] = 56;
        int num = 2;
        // Each color takes a 4-byte slot starting at offset 2. Bits 16-23, 8-15 and 0-7 go into
        // the first three bytes, and the fourth byte stays zero. The last slot begins at 2 + 55*4
        // = 222 and ends at 225, which fills the 226-byte block. Example: 0x123456 is written as
        // 0x12, 0x34, 0x56, 0.
        for (int i = 8; i < 64; i++)
        {
            int num2 = colors[i];
            this.Data[num] = (byte)((num2 & (int)(byte.MaxValue << 16)) >> 16);
            this.Data[num + 1] = (byte)((num2 & 65280) >> 8);
            this.Data[num + 2] = (byte)(num2 & 255);
            num += 4;
        }
    }
}

internal sealed class NamedValueNode : Node
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal PropertyCollection attributeList;

    public NamedValueNode(Node pEntity) : base(pEntity, NodeKind2.Element)
    {
    }

    /// <summary>
    /// Creates the attribute list on first use. The read-only helpers below check the field first,
    /// so they never allocate it.
    /// </summary>
    public override PropertyCollection Attributes()
    {
        if (this.attributeList == null)
        {
            this.attributeList = new PropertyCollection(this, 8);
        }
        return this.attributeList;
    }

    /// <summary>
    /// Returns true when the node has no children, that is, when LastChild is null. WriteElement
    /// uses it to decide how to close the element.
    /// </summary>
    public bool HasNoParent()
    {
        return this.LastChild == null;
    }

    public string GetAttributeValue(string mark)
    {
        if (this.attributeList == null)
        {
            return null;
        }
        TextAttribute attribute = this.Attributes().FindByKey(mark);
        if (attribute != null)
        {
            return attribute.InnerValue;
        }
        return null;
    }

    /// <summary>
    /// Returns null, not defValue, both when no list exists and when FindByName finds nothing.
    /// defValue is only passed through to FindByName.
    /// </summary>
    public string GetAttributeValueOrDefault(string mark, string defValue)
    {
        if (this.attributeList == null)
        {
            return null;
        }
        TextAttribute attribute = this.Attributes().FindByName(mark, defValue);
        if (attribute != null)
        {
            return attribute.InnerValue;
        }
        return null;
    }

    public bool HasAttributes()
    {
        if (this.attributeList == null)
        {
            return false;
        }
        return this.attributeList.Count != 0;
    }

    public TextAttribute FindAttribute(string mark)
    {
        if (this.attributeList == null)
        {
            return null;
        }
        TextAttribute attribute = this.Attributes().FindByKey(mark);
        if (attribute != null)
        {
            return attribute;
        }
        return null;
    }

    /// <summary>
    /// Removes only the first attribute whose name equals omark, compared with ordinal string
    /// equality, then stops.
    /// </summary>
    public void RemoveAttribute(string omark)
    {
        if (this.attributeList == null)
        {
            return;
        }
        int i = 0;
        while (i < this.attributeList.Count)
        {
            if (this.attributeList[i].GetName() == omark)
            {
                this.attributeList.RemoveAt(i);
                return;
            }
            i++;
        }
    }

    /// <summary>
    /// Updates the value in place when FindAttribute finds a match. Otherwise it adds a new
    /// attribute through Attributes(), which creates the list if needed.
    /// </summary>
    public void SetAttribute(string name, string value)
    {
        TextAttribute attribute = this.FindAttribute(name);
        if (attribute == null)
        {
            attribute = new TextAttribute(null);
            attribute.SetName(name);
            attribute.InnerValue = value;
            this.Attributes().AddItem(attribute);
        }
        else
        {
            attribute.InnerValue = value;
        }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public override string Name
    {
        get
        {
            return base.Name;
        }
        // Discards all children and parses value into a tree owned by this node's document. The
        // single resulting node becomes LastChild, and its NextNode points to itself as a
        // one-element ring. The getter still returns base.Name and is not rebuilt from the
        // children.
        set
        {
            base.RemoveAllChildren();
            Node node = new XmlTokenReader(value, false).BuildTree(this.GetOwnerDocument(), false);
            this.LastChild = node;
            node.NextNode = node;
        }
    }

    public override void WriteChildren(XmlStreamWriter c)
    {
        for (Node nextEntity = this.GetFirstChild(); nextEntity != null; nextEntity = nextEntity.GetNextSibling())
        {
            nextEntity.WriteElement(c);
        }
    }

    /// <summary>
    /// Writes the start tag with a null namespace, then the attributes in list order. A childless
    /// element is closed with WriteFullEndElement; otherwise the children are written first and
    /// then WriteEndElement is called.
    /// </summary>
    public override void WriteElement(XmlStreamWriter c)
    {
        c.WriteStartQualifiedElement(this.Prefix, this.LocalName, null);
        if (this.HasAttributes())
        {
            PropertyCollection attributes = this.Attributes();
            for (int i = 0; i < attributes.Count; i++)
            {
                attributes[i].WriteTo(c);
            }
        }
        if (this.HasNoParent())
        {
            c.WriteFullEndElement();
            return;
        }
        this.WriteChildren(c);
        c.WriteEndElement();
    }

    public override string ToString()
    {
        return this.GetName();
    }
}
