/*
 * These types share no state. Five of them get every literal string from StringDecoder2.GetString
 * with a numeric key. ReportRecord writes its fields through a ContentWriter3 as a bracketed
 * dictionary of named values. ItemSequence3 keeps a lone item inline and moves to a list on the
 * second add. The remaining types are small lookups and holders: PclParameter names, a level
 * limited to 0-2, an always-true filter, a stream bundle, and an ordered table of index bindings.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

/// <summary>
/// Holds descriptive text fields, a unique string and a timestamp, which are set one by one through
/// setters. Write emits them, so every string field that Write pads or formats must be set before
/// it is called.
/// </summary>
internal sealed class ReportRecord : IndexedItem6
{
    private string creator;
    private string producer;
    /// <summary>
    /// Write calls PadRight on this field, so it must be set before Write; a null name throws
    /// NullReferenceException there.
    /// </summary>
    private string name;
    private string width;
    private string height;
    private string depth;
    private string resolution;
    private string identifier;
    /// <summary>
    /// Starts at DateTime.MinValue, so a record whose SetTimestamp was never called still writes a
    /// date, namely MinValue.
    /// </summary>
    private DateTime timestamp = DateTime.MinValue;
    /// <summary>
    /// Passes the context straight to the base constructor; no field is set here, so all strings
    /// start null.
    /// </summary>
    public ReportRecord(GenerationContext context) : base(context)
    {
    }
    public string GetCreator()
    {
        return creator;
    }
    public void SetCreator(string value)
    {
        creator = value;
    }
    public string GetProducer()
    {
        return producer;
    }
    public void SetProducer(string value)
    {
        producer = value;
    }
    /// <summary>
    /// Returns the same field that SetName assigns and that Write pads.
    /// </summary>
    public string GetName10()
    {
        return name;
    }
    public void SetName(string value)
    {
        name = value;
    }
    public string GetWidth()
    {
        return width;
    }
    public void SetWidth(string value)
    {
        width = value;
    }
    public string GetHeight()
    {
        return height;
    }
    public void SetHeight(string value)
    {
        height = value;
    }
    public string GetDepth()
    {
        return depth;
    }
    public void SetDepth(string value)
    {
        depth = value;
    }
    public string GetResolution()
    {
        return resolution;
    }
    public void SetResolution(string value)
    {
        resolution = value;
    }
    public DateTime GetTimestamp()
    {
        return timestamp;
    }
    public void SetTimestamp(DateTime value)
    {
        timestamp = value;
    }
    public string GetIdentifier()
    {
        return identifier;
    }
    public void SetIdentifier(string value)
    {
        identifier = value;
    }
    /// <summary>
    /// Steps run in a fixed order: set the writer's encryptor from this item's source range,
    /// register the item with AddEntry, then write the named values between WriteDictionaryStart
    /// and WriteDictionaryEnd. The trailer comes last.
    /// </summary>
    public override void Write(ContentWriter3 writer)
    {
        writer.SetEncryptor(GetSourceRange());
        writer.AddEntry(this);
        writer.WriteDictionaryStart();
        // PadRight(30) fills short names with spaces up to 30 characters; "Abc" becomes "Abc"
        // followed by 27 spaces. Names of 30 characters or more are returned unchanged, not cut.
        writer.WriteNamedString(StringDecoder2.GetString(1580250876), name.PadRight(30));
        // string.Format writes a null argument as empty text, so an unset identifier is formatted
        // without throwing.
        writer.WriteNamedString(StringDecoder2.GetString(1580247793), string.Format(StringDecoder2.GetString(1580290877), identifier));
        writer.WriteNamedString(StringDecoder2.GetString(1580290188), StringDecoder2.GetString(1580249058));
        // Creator and producer go through the same decoded format string, so both values are
        // wrapped identically.
        writer.WriteNamedString(StringDecoder2.GetString(1580291004), string.Format(StringDecoder2.GetString(1580293588), creator));
        writer.WriteNamedString(StringDecoder2.GetString(1580250767), string.Format(StringDecoder2.GetString(1580293588), producer));
        // Width, height, depth and resolution use WriteNamedUnicodeString, while the name,
        // identifier, creator and producer above use WriteNamedString.
        writer.WriteNamedUnicodeString(StringDecoder2.GetString(1580250782), width);
        writer.WriteNamedUnicodeString(StringDecoder2.GetString(1580250795), height);
        writer.WriteNamedUnicodeString(StringDecoder2.GetString(1580250811), depth);
        writer.WriteNamedUnicodeString(StringDecoder2.GetString(1580249417), resolution);
        // The timestamp is written as a date value; see the field's MinValue default for the unset
        // case.
        writer.WriteNamedDate(StringDecoder2.GetString(1580249437), timestamp);
        writer.WriteDictionaryEnd();
        writer.WriteTrailer();
    }
}
/// <summary>
/// A cursor over zero, one or many items. The first added item lives in SingleItem; the second add
/// moves both items into Items and clears SingleItem. Count, HasMore and NextItem check SingleItem
/// first and fall back to Items.
/// </summary>
internal abstract class ItemSequence3<T0>
{
    /// <summary>
    /// Index of the next item that NextItem returns. For a lone inline item it is 0 before the read
    /// and 1 after.
    /// </summary>
    protected int Position;
    /// <summary>
    /// Non-null only while the sequence holds exactly one item added through Add; it is cleared
    /// once Items takes over.
    /// </summary>
    protected T0 SingleItem;
    /// <summary>
    /// Null until a second item arrives or a list is passed in; once set, every later Add appends
    /// here.
    /// </summary>
    protected IList<T0> Items;
    protected bool Exhausted;
    protected string Label;
    protected IExpressionTree Owner;
    public ItemSequence3(IExpressionTree owner, string label)
    {
        Label = label;
        Owner = owner;
    }
    /// <summary>
    /// Goes through Add, so a null item leaves the sequence empty instead of storing null.
    /// </summary>
    public ItemSequence3(IExpressionTree owner, string label, T0 item) : this(owner, label)
    {
        Add(item);
    }
    /// <summary>
    /// Keeps the caller's list reference as given, so later Add calls append into that same list. A
    /// null list leaves the sequence empty until something is added.
    /// </summary>
    public ItemSequence3(IExpressionTree owner, string label, IList<T0> items) : this(owner, label)
    {
        SingleItem = default(T0);
        Items = items;
    }
    /// <summary>
    /// Example: Add(a) sets SingleItem = a; Add(b) builds Items = [a, b] and clears SingleItem;
    /// Add(c) makes Items = [a, b, c]. Null items are ignored.
    /// </summary>
    public void Add(T0 item)
    {
        // The item is boxed for the null test. A value type is never null after boxing, so every
        // value-type item is accepted.
        if (!((object)item != null))
        {
            return;
        }
        if (Items != null)
        {
            Items.Add(item);
            return;
        }
        // An empty SingleItem with no list means nothing has been stored yet, so the item stays
        // inline.
        if ((object)SingleItem == null)
        {
            SingleItem = item;
            return;
        }
        // The list starts with room for 5 items. The inline item goes in first to keep insertion
        // order, then SingleItem is cleared so Count and NextItem read only the list.
        Items = new List<T0>(5);
        Items.Add(SingleItem);
        SingleItem = default(T0);
        Items.Add(item);
    }
    /// <summary>
    /// Moves Position back to 0 so the items can be read again from the start, and sets Exhausted.
    /// </summary>
    public virtual void Reset()
    {
        Position = 0;
        Exhausted = true;
    }
    /// <summary>
    /// With an inline item this is true only while Position is 0. With a list of 3 it is true for
    /// Position 0, 1 and 2.
    /// </summary>
    public bool HasMore()
    {
        if ((object)SingleItem != null && Position < 1)
        {
            return true;
        }
        if (Items == null)
        {
            return false;
        }
        return Position < Items.Count;
    }
    /// <summary>
    /// Overridable entry point for reading; the base version just hands off to NextItem.
    /// </summary>
    public virtual INode Next()
    {
        return NextItem();
    }
    /// <summary>
    /// Throws EmptySequenceException, carrying Label, when the sequence holds nothing. Past the
    /// end, a sequence with a Count of one returns Wrap(SingleItem) again instead of throwing,
    /// while longer sequences throw TextException.
    /// </summary>
    protected INode NextItem()
    {
        int count = Count();
        if (count == 0)
        {
            throw new EmptySequenceException(Label);
        }
        if (Position >= count)
        {
            if (count != 1)
            {
                throw new TextException(Label);
            }
            return Wrap(SingleItem);
        }
        // The inline case still advances Position to 1, so HasMore turns false after a single
        // read.
        if ((object)SingleItem != null)
        {
            Position++;
            return Wrap(SingleItem);
        }
        // Reads the list at the cursor, then moves the cursor forward by one.
        return Wrap(Items[Position++]);
    }
    /// <summary>
    /// The default casts through object to INode. An item that does not implement INode throws
    /// InvalidCastException at run time, and null stays null; subclasses can override this to
    /// convert items.
    /// </summary>
    protected virtual INode Wrap(T0 item)
    {
        return (INode)(object)item;
    }
    /// <summary>
    /// Reports 1 whenever SingleItem is set, otherwise the list length, or 0 when there is no list.
    /// </summary>
    public int Count()
    {
        if ((object)SingleItem != null)
        {
            return 1;
        }
        if (Items == null)
        {
            return 0;
        }
        return Items.Count;
    }
    public string GetLabel()
    {
        return Label;
    }
}
/// <summary>
/// Supplies its color prefix as a fixed decoded string and keeps no state.
/// </summary>
internal sealed class DefaultNameProvider4 : ColorSpecifier
{
    protected override string GetColorPrefix()
    {
        return StringDecoder2.GetString(1580692238);
    }
}
/// <summary>
/// Maps a PclParameter to an integer through a static array, or to a decoded name through a switch.
/// </summary>
internal sealed class AttributeNames
{
    private static int[] indexTable;
    /// <summary>
    /// The enum's integer value is used directly as the array index, so a value beyond the array's
    /// bounds throws IndexOutOfRangeException.
    /// </summary>
    public static int GetIndex(PclParameter parameter)
    {
        return indexTable[(int)parameter];
    }
    /// <summary>
    /// Each listed member returns its own decoded string. Any other value, including numbers cast
    /// to the enum that name no member, falls to the default branch and throws.
    /// </summary>
    public static string GetName(PclParameter parameter)
    {
        switch (parameter)
        {
            case PclParameter.PaletteDepth:
                return StringDecoder2.GetString(1581200953);
            case PclParameter.ColorSpace:
                return StringDecoder2.GetString(1580231921);
            case PclParameter.NullBrush:
                return StringDecoder2.GetString(1581201098);
            case PclParameter.NullPen:
                return StringDecoder2.GetString(1581201114);
            case PclParameter.PaletteData:
                return StringDecoder2.GetString(1581201128);
            case PclParameter.PatternSelectID:
                return StringDecoder2.GetString(1581201146);
            case PclParameter.GrayLevel:
                return StringDecoder2.GetString(1581201024);
            case PclParameter.RGBColor:
                return StringDecoder2.GetString(1580457764);
            case PclParameter.PatternOrigin:
                return StringDecoder2.GetString(1581201040);
            case PclParameter.NewDestinationSize:
                return StringDecoder2.GetString(1581201084);
            case PclParameter.PrimaryArray:
                return StringDecoder2.GetString(1581199687);
            case PclParameter.PrimaryDepth:
                return StringDecoder2.GetString(1581199696);
            case PclParameter.AllObjectTypes:
                return StringDecoder2.GetString(1581199741);
            case PclParameter.TextObjects:
                return StringDecoder2.GetString(1581199624);
            case PclParameter.VectorObjects:
                return StringDecoder2.GetString(1581199642);
            case PclParameter.RasterObjects:
                return StringDecoder2.GetString(1581199654);
            case PclParameter.DeviceMatrix:
                return StringDecoder2.GetString(1581199666);
            case PclParameter.DitherMatrixDataType:
                return StringDecoder2.GetString(1581199839);
            case PclParameter.DitherOrigin:
                return StringDecoder2.GetString(1581199840);
            case PclParameter.MediaDestination:
                return StringDecoder2.GetString(1581199757);
            case PclParameter.MediaSize:
                return StringDecoder2.GetString(1581199770);
            case PclParameter.MediaSource:
                return StringDecoder2.GetString(1581199786);
            case PclParameter.MediaType:
                return StringDecoder2.GetString(1581199796);
            case PclParameter.Orientation:
                return StringDecoder2.GetString(1580219083);
            case PclParameter.PageAngle:
                return StringDecoder2.GetString(1581199428);
            case PclParameter.PageOrigin:
                return StringDecoder2.GetString(1581199444);
            case PclParameter.PageScale:
                return StringDecoder2.GetString(1581199463);
            case PclParameter.Rop3:
                return StringDecoder2.GetString(1581199479);
            case PclParameter.TxMode:
                return StringDecoder2.GetString(1581199368);
            case PclParameter.CustomMediaSize:
                return StringDecoder2.GetString(1581199391);
            case PclParameter.CustomMediaSizeUnits:
                return StringDecoder2.GetString(1581199397);
            case PclParameter.PageCopies:
                return StringDecoder2.GetString(1581199566);
            case PclParameter.DitherMatrixSize:
                return StringDecoder2.GetString(1581199577);
            case PclParameter.DitherMatrixDepth:
                return StringDecoder2.GetString(1581199590);
            case PclParameter.SimplexPageMode:
                return StringDecoder2.GetString(1581199502);
            case PclParameter.DuplexPageMode:
                return StringDecoder2.GetString(1581199508);
            case PclParameter.DuplexPageSide:
                return StringDecoder2.GetString(1581199523);
            case PclParameter.ArcDirection:
                return StringDecoder2.GetString(1581200206);
            case PclParameter.BoundingBox:
                return StringDecoder2.GetString(1581200219);
            case PclParameter.DashOffset:
                return StringDecoder2.GetString(1581200229);
            case PclParameter.EllipseDimension:
                return StringDecoder2.GetString(1581200244);
            case PclParameter.EndPoint:
                return StringDecoder2.GetString(1580252822);
            case PclParameter.FillMode:
                return StringDecoder2.GetString(1581200157);
            case PclParameter.LineCapStyle:
                return StringDecoder2.GetString(1581200146);
            case PclParameter.LineJoinStyle:
                return StringDecoder2.GetString(1581200191);
            case PclParameter.MiterLength:
                return StringDecoder2.GetString(1581200331);
            case PclParameter.LineDashStyle:
                return StringDecoder2.GetString(1581200341);
            case PclParameter.PenWidth:
                return StringDecoder2.GetString(1581200353);
            case PclParameter.Point:
                return StringDecoder2.GetString(1581227311);
            case PclParameter.NumberOfPoints:
                return StringDecoder2.GetString(1581200374);
            case PclParameter.SolidLine:
                return StringDecoder2.GetString(1581200285);
            case PclParameter.StartPoint:
                return StringDecoder2.GetString(1580252807);
            case PclParameter.PointType:
                return StringDecoder2.GetString(1581200301);
            case PclParameter.ControlPoint1:
                return StringDecoder2.GetString(1581200317);
            case PclParameter.ControlPoint2:
                return StringDecoder2.GetString(1581199945);
            case PclParameter.ClipRegion:
                return StringDecoder2.GetString(1581199957);
            case PclParameter.ClipMode:
                return StringDecoder2.GetString(1581199972);
            case PclParameter.ColorDepth:
                return StringDecoder2.GetString(1581199989);
            case PclParameter.BlockHeight:
                return StringDecoder2.GetString(1581199876);
            case PclParameter.ColorMapping:
                return StringDecoder2.GetString(1581199894);
            case PclParameter.CompressMode:
                return StringDecoder2.GetString(1581199907);
            case PclParameter.DestinationBox:
                return StringDecoder2.GetString(1581200076);
            case PclParameter.DestinationSize:
                return StringDecoder2.GetString(1581200091);
            case PclParameter.PatternPersistence:
                return StringDecoder2.GetString(1581200097);
            case PclParameter.PatternDefineID:
                return StringDecoder2.GetString(1581200008);
            case PclParameter.SourceHeight:
                return StringDecoder2.GetString(1581200022);
            case PclParameter.SourceWidth:
                return StringDecoder2.GetString(1581200035);
            case PclParameter.StartLine:
                return StringDecoder2.GetString(1581202765);
            case PclParameter.PadBytesMultiple:
                return StringDecoder2.GetString(1581202781);
            case PclParameter.BlockByteLength:
                return StringDecoder2.GetString(1581202794);
            case PclParameter.NumberOfScanLines:
                return StringDecoder2.GetString(1581202800);
            case PclParameter.ColorTreatment:
                return StringDecoder2.GetString(1581202712);
            case PclParameter.CommentData:
                return StringDecoder2.GetString(1581202727);
            case PclParameter.DataOrg:
                return StringDecoder2.GetString(1581202737);
            case PclParameter.Measure:
                return StringDecoder2.GetString(1581202887);
            case PclParameter.SourceType:
                return StringDecoder2.GetString(1581202901);
            case PclParameter.UnitsPerMeasure:
                return StringDecoder2.GetString(1581202916);
            case PclParameter.StreamName:
                return StringDecoder2.GetString(1581202930);
            case PclParameter.StreamDataLength:
                return StringDecoder2.GetString(1581202845);
            case PclParameter.ErrorReport:
                return StringDecoder2.GetString(1581202858);
            case PclParameter.CharAngle:
                return StringDecoder2.GetString(1581202868);
            case PclParameter.CharCode:
                return StringDecoder2.GetString(1581202500);
            case PclParameter.CharDataSize:
                return StringDecoder2.GetString(1581202517);
            case PclParameter.CharScale:
                return StringDecoder2.GetString(1581202534);
            case PclParameter.CharShear:
                return StringDecoder2.GetString(1581202550);
            case PclParameter.CharSize:
                return StringDecoder2.GetString(1581202438);
            case PclParameter.FontHeaderLength:
                return StringDecoder2.GetString(1581202455);
            case PclParameter.FontName:
                return StringDecoder2.GetString(1580571882);
            case PclParameter.FontFormat:
                return StringDecoder2.GetString(1581202492);
            case PclParameter.SymbolSet:
                return StringDecoder2.GetString(1581202639);
            case PclParameter.TextData:
                return StringDecoder2.GetString(1581202655);
            case PclParameter.CharSubModeArray:
                return StringDecoder2.GetString(1581202668);
            case PclParameter.WritingMode:
                return StringDecoder2.GetString(1581202677);
            case PclParameter.XSpacingData:
                return StringDecoder2.GetString(1581202567);
            case PclParameter.YSpacingData:
                return StringDecoder2.GetString(1581202576);
            case PclParameter.CharBoldValue:
                return StringDecoder2.GetString(1581202621);
            // The default branch only breaks, so control reaches the throw after the switch; every
            // named case returns before that point.
            default:
                break;
        }
        // The message is a decoded prefix followed by the enum's ToString. For an undefined
        // numeric value ToString gives the number itself, such as "999".
        throw new NotSupportedException(StringDecoder2.GetString(1581203273) + parameter.ToString());
    }
}
/// <summary>
/// Holds a small level value and an on/off flag; the setter keeps the level within 0 to 2.
/// </summary>
[ComVisible(true)]
[Scope(ElementKind.Class)]
internal sealed class LevelSettings2 : ModelHolder
{
    /// <summary>
    /// Starts at 0, which is inside the range SetLevel allows.
    /// </summary>
    private byte level;
    private bool enabled;
    public bool GetEnabled()
    {
        return enabled;
    }
    public void SetEnabled(bool value)
    {
        enabled = value;
    }
    public byte GetLevel()
    {
        return level;
    }
    public void SetLevel(byte value)
    {
        // Rejects any byte from 3 to 255 with ArgumentException and leaves the stored level
        // unchanged. For example, SetLevel(2) is stored, but SetLevel(3) throws.
        if (value > 2)
        {
            throw new ArgumentException(StringDecoder2.GetString(1580262926));
        }
        level = value;
    }
}
/// <summary>
/// Reports a fixed decoded kind name, and its processing step accepts every context.
/// </summary>
[Serializable]
internal sealed class PassThroughFilter : ProviderRegistry
{
    public override string GetKindName()
    {
        return StringDecoder2.GetString(1580718625);
    }
    /// <summary>
    /// Returns true without reading the context, so a null context is accepted too.
    /// </summary>
    public override bool Process(ExecutionContext context)
    {
        return true;
    }
}
/// <summary>
/// Bundles a message list, a stream and a count that are all fixed at construction, with read-only
/// access afterwards.
/// </summary>
internal sealed class StreamBundle
{
    private List<ProtocolMessage> entries;
    private Stream stream;
    private int count;
    /// <summary>
    /// Stores the references as passed, with no null checks. The count is taken separately, so it
    /// need not match entries.Count.
    /// </summary>
    internal StreamBundle(List<ProtocolMessage> entries, Stream stream, int count)
    {
        this.entries = entries;
        this.stream = stream;
        this.count = count;
    }
    /// <summary>
    /// Returns the count exactly as the constructor received it, without recounting entries.
    /// </summary>
    public int GetCount()
    {
        int result = count;
        return result;
    }
    /// <summary>
    /// Hands back the same stream instance the bundle was built with, so reading from it moves that
    /// shared stream's position.
    /// </summary>
    public Stream GetStream()
    {
        Stream result = stream;
        return result;
    }
    internal List<ProtocolMessage> GetEntries()
    {
        List<ProtocolMessage> result = entries;
        return result;
    }
}
/// <summary>
/// Supplies an ordered table of ResolvedBinding entries. Each entry pairs a matcher with EntryFlags
/// and, when Linked, an array of related indexes.
/// </summary>
internal sealed class CharacterMappingTable : RangeTableBase<CharacterMappingTable>
{
    /// <summary>
    /// IndexComparer matches one index and RangeValidator takes a lower and an upper bound. The
    /// entries run in ascending order from 484 to 591, and each one starts right after the previous
    /// entry's bound. Most come in pairs: index n is Linked to n + 1, and n + 1 follows with None;
    /// for example, 484 links to 485, then 485 has None. Some links leave this range instead, such
    /// as 497 to 499 linking to both 100 and 122, or 570 linking to 11365.
    /// </summary>
    protected override ResolvedBinding[] BuildBindings()
    {
        // A fresh array is built on every call, so callers never share or change one instance.
        // Ranges 495-496, 564-566, 567-569 and 575-576 carry no links. Index 545 also has None,
        // even though 544 links to 414 rather than to 545.
        return new ResolvedBinding[]
        {
            new ResolvedBinding(new IndexComparer(484), EntryFlags.Linked, new int[]
            {
                485
            }),
            new ResolvedBinding(new IndexComparer(485), EntryFlags.None),
            new ResolvedBinding(new IndexComparer(486), EntryFlags.Linked, new int[]
            {
                487
            }),
            new ResolvedBinding(new IndexComparer(487), EntryFlags.None),
            new ResolvedBinding(new IndexComparer(488), EntryFlags.Linked, new int[]
            {
                489
            }),
            new ResolvedBinding(new IndexComparer(489), EntryFlags.None),
            new ResolvedBinding(new IndexComparer(490), EntryFlags.Linked, new int[]
            {
                491
            }),
            new ResolvedBinding(new IndexComparer(491), EntryFlags.None),
            new ResolvedBinding(new IndexComparer(492), EntryFlags.Linked, new int[]
            {
                493
            }),
            new ResolvedBinding(new IndexComparer(493), EntryFlags.None),
            new ResolvedBinding(new IndexComparer(494), EntryFlags.Linked, new int[]
            {
                495
            }),
            new ResolvedBinding(new RangeValidator(495, 496), EntryFlags.None),
            new ResolvedBinding(new RangeValidator(497, 499), EntryFlags.Linked, new int[]
            {
                100,
                122
            }),
            new ResolvedBinding(new IndexComparer(500), EntryFlags.Linked, new int[]
            {
                501
            }),
            new ResolvedBinding(new IndexComparer(501), EntryFlags.None),
            new ResolvedBinding(new IndexComparer(502), EntryFlags.Linked, new int[]
            {
                405
            }),
            new ResolvedBinding(new IndexComparer(503), EntryFlags.Linked, new int[]
            {
                447
            }),
            new ResolvedBinding(new IndexComparer(504), EntryFlags.Linked, new int[]
            {
                505
            }),
            new ResolvedBinding(new IndexComparer(505), EntryFlags.None),
            new ResolvedBinding(new IndexComparer(506), EntryFlags.Linked, new int[]
            {
                507
            }),
            new ResolvedBinding(new IndexComparer(507), EntryFlags.None),
            new ResolvedBinding(new IndexComparer(508), EntryFlags.Linked, new int[]
            {
                509
            }),
            new ResolvedBinding(new IndexComparer(509), EntryFlags.None),
            new ResolvedBinding(new IndexComparer(510), EntryFlags.Linked, new int[]
            {
                511
            }),
            new ResolvedBinding(new IndexComparer(511), EntryFlags.None),
            new ResolvedBinding(new IndexComparer(512), EntryFlags.Linked, new int[]
            {
                513
            }),
            new ResolvedBinding(new IndexComparer(513), EntryFlags.None),
            new ResolvedBinding(new IndexComparer(514), EntryFlags.Linked, new int[]
            {
                515
            }),
            new ResolvedBinding(new IndexComparer(515), EntryFlags.None),
            new ResolvedBinding(new IndexComparer(516), EntryFlags.Linked, new int[]
            {
                517
            }),
            new ResolvedBinding(new IndexComparer(517), EntryFlags.None),
            new ResolvedBinding(new IndexComparer(518), EntryFlags.Linked, new int[]
            {
                519
            }),
            new ResolvedBinding(new IndexComparer(519), EntryFlags.None),
            new ResolvedBinding(new IndexComparer(520), EntryFlags.Linked, new int[]
            {
                521
            }),
            new ResolvedBinding(new IndexComparer(521), EntryFlags.None),
            new ResolvedBinding(new IndexComparer(522), EntryFlags.Linked, new int[]
            {
                523
            }),
            new ResolvedBinding(new IndexComparer(523), EntryFlags.None),
            new ResolvedBinding(new IndexComparer(524), EntryFlags.Linked, new int[]
            {
                525
            }),
            new ResolvedBinding(new IndexComparer(525), EntryFlags.None),
            new ResolvedBinding(new IndexComparer(526), EntryFlags.Linked, new int[]
            {
                527
            }),
            new ResolvedBinding(new IndexComparer(527), EntryFlags.None),
            new ResolvedBinding(new IndexComparer(528), EntryFlags.Linked, new int[]
            {
                529
            }),
            new ResolvedBinding(new IndexComparer(529), EntryFlags.None),
            new ResolvedBinding(new IndexComparer(530), EntryFlags.Linked, new int[]
            {
                531
            }),
            new ResolvedBinding(new IndexComparer(531), EntryFlags.None),
            new ResolvedBinding(new IndexComparer(532), EntryFlags.Linked, new int[]
            {
                533
            }),
            new ResolvedBinding(new IndexComparer(533), EntryFlags.None),
            new ResolvedBinding(new IndexComparer(534), EntryFlags.Linked, new int[]
            {
                535
            }),
            new ResolvedBinding(new IndexComparer(535), EntryFlags.None),
            new ResolvedBinding(new IndexComparer(536), EntryFlags.Linked, new int[]
            {
                537
            }),
            new ResolvedBinding(new IndexComparer(537), EntryFlags.None),
            new ResolvedBinding(new IndexComparer(538), EntryFlags.Linked, new int[]
            {
                539
            }),
            new ResolvedBinding(new IndexComparer(539), EntryFlags.None),
            new ResolvedBinding(new IndexComparer(540), EntryFlags.Linked, new int[]
            {
                541
            }),
            new ResolvedBinding(new IndexComparer(541), EntryFlags.None),
            new ResolvedBinding(new IndexComparer(542), EntryFlags.Linked, new int[]
            {
                543
            }),
            new ResolvedBinding(new IndexComparer(543), EntryFlags.None),
            new ResolvedBinding(new IndexComparer(544), EntryFlags.Linked, new int[]
            {
                414
            }),
            new ResolvedBinding(new IndexComparer(545), EntryFlags.None),
            new ResolvedBinding(new IndexComparer(546), EntryFlags.Linked, new int[]
            {
                547
            }),
            new ResolvedBinding(new IndexComparer(547), EntryFlags.None),
            new ResolvedBinding(new IndexComparer(548), EntryFlags.Linked, new int[]
            {
                549
            }),
            new ResolvedBinding(new IndexComparer(549), EntryFlags.None),
            new ResolvedBinding(new IndexComparer(550), EntryFlags.Linked, new int[]
            {
                551
            }),
            new ResolvedBinding(new IndexComparer(551), EntryFlags.None),
            new ResolvedBinding(new IndexComparer(552), EntryFlags.Linked, new int[]
            {
                553
            }),
            new ResolvedBinding(new IndexComparer(553), EntryFlags.None),
            new ResolvedBinding(new IndexComparer(554), EntryFlags.Linked, new int[]
            {
                555
            }),
            new ResolvedBinding(new IndexComparer(555), EntryFlags.None),
            new ResolvedBinding(new IndexComparer(556), EntryFlags.Linked, new int[]
            {
                557
            }),
            new ResolvedBinding(new IndexComparer(557), EntryFlags.None),
            new ResolvedBinding(new IndexComparer(558), EntryFlags.Linked, new int[]
            {
                559
            }),
            new ResolvedBinding(new IndexComparer(559), EntryFlags.None),
            new ResolvedBinding(new IndexComparer(560), EntryFlags.Linked, new int[]
            {
                561
            }),
            new ResolvedBinding(new IndexComparer(561), EntryFlags.None),
            new ResolvedBinding(new IndexComparer(562), EntryFlags.Linked, new int[]
            {
                563
            }),
            new ResolvedBinding(new IndexComparer(563), EntryFlags.None),
            new ResolvedBinding(new RangeValidator(564, 566), EntryFlags.None),
            new ResolvedBinding(new RangeValidator(567, 569), EntryFlags.None),
            new ResolvedBinding(new IndexComparer(570), EntryFlags.Linked, new int[]
            {
                11365
            }),
            new ResolvedBinding(new IndexComparer(571), EntryFlags.Linked, new int[]
            {
                572
            }),
            new ResolvedBinding(new IndexComparer(572), EntryFlags.None),
            new ResolvedBinding(new IndexComparer(573), EntryFlags.Linked, new int[]
            {
                410
            }),
            new ResolvedBinding(new IndexComparer(574), EntryFlags.Linked, new int[]
            {
                11366
            }),
            new ResolvedBinding(new RangeValidator(575, 576), EntryFlags.None),
            new ResolvedBinding(new IndexComparer(577), EntryFlags.Linked, new int[]
            {
                578
            }),
            new ResolvedBinding(new IndexComparer(578), EntryFlags.None),
            new ResolvedBinding(new IndexComparer(579), EntryFlags.Linked, new int[]
            {
                384
            }),
            new ResolvedBinding(new IndexComparer(580), EntryFlags.Linked, new int[]
            {
                649
            }),
            new ResolvedBinding(new IndexComparer(581), EntryFlags.Linked, new int[]
            {
                652
            }),
            new ResolvedBinding(new IndexComparer(582), EntryFlags.Linked, new int[]
            {
                583
            }),
            new ResolvedBinding(new IndexComparer(583), EntryFlags.None),
            new ResolvedBinding(new IndexComparer(584), EntryFlags.Linked, new int[]
            {
                585
            }),
            new ResolvedBinding(new IndexComparer(585), EntryFlags.None),
            new ResolvedBinding(new IndexComparer(586), EntryFlags.Linked, new int[]
            {
                587
            }),
            new ResolvedBinding(new IndexComparer(587), EntryFlags.None),
            new ResolvedBinding(new IndexComparer(588), EntryFlags.Linked, new int[]
            {
                589
            }),
            new ResolvedBinding(new IndexComparer(589), EntryFlags.None),
            new ResolvedBinding(new IndexComparer(590), EntryFlags.Linked, new int[]
            {
                591
            }),
            new ResolvedBinding(new IndexComparer(591), EntryFlags.None),
        };
    }
}
