/*
 * Models named entries and turns them into archive-style entry records, builds and reads such
 * entries for a report loader, converts CSS lengths between units, and draws point-set attributes.
 * PropertyBag3 collects NamedLink entries, and ToCollection turns those that carry data into
 * records made by CreateEntryInfo. ResourceLoader4 fills a PropertyBag3 from its report in
 * CreateEntries, writes the result in ToBlob, and in LoadFrom reads entries back from a path, a
 * byte buffer or a bag. Several classes also expose fields and methods through numeric ids in
 * GetField, SetField and InvokeMethod, and these ids must match across the three methods.
 */
using System;

/// <summary>
/// Ordered bag of NamedLink entries that can be exported as a collection of entry records, one per
/// entry that has data.
/// </summary>
internal sealed class PropertyBag3 : MemberAccessor, IEntryCollection, IPropertyAccessor
{
    /// <summary>
    /// Holds NamedLink objects. GetEntry and ToCollection cast every element, so a list set through
    /// SetField must contain only NamedLink items.
    /// </summary>
    public ElementList3<object> Items;

    public PropertyBag3()
    {
        InitializeStore(this);
    }

    /// <summary>
    /// The constructor's only work: it creates an empty list, so GetCount returns 0 before any
    /// AddEntry call.
    /// </summary>
    protected static void InitializeStore(PropertyBag3 bag)
    {
        bag.Items = new ElementList3<object>();
    }

    public ElementList3<object> GetItems()
    {
        return Items;
    }

    public int GetCount()
    {
        return Items.Count;
    }

    /// <summary>
    /// Appends without checking for duplicates, so adding the same folder and name twice yields two
    /// entries.
    /// </summary>
    public void AddEntry(string folder, string name, string content, ByteBuffer5 data)
    {
        Items.Add(NamedLink.Create(folder, name, content, data));
    }

    /// <summary>
    /// Throws on the cast if the element at index is not a NamedLink.
    /// </summary>
    public NamedLink GetEntry(int index)
    {
        return (NamedLink)Items[index];
    }

    /// <summary>
    /// Walks the entries in insertion order and skips any link whose Data is null. The record name
    /// is Folder and Name joined with no separator added here, so folder "a/" and name "b" give
    /// "a/b".
    /// </summary>
    public LinkedPropertyBag<object> ToCollection(bool compress)
    {
        LinkedPropertyBag<object> result = new LinkedPropertyBag<object>();
        int index = 0;
        ElementList3<object> items = Items;
        while (index < items.Count)
        {
            NamedLink link = (NamedLink)items[index];
            index++;
            if (link.Data != null)
            {
                result.Add(CreateEntryInfo(ValueConverter2.Concat(link.Folder, link.Name), link.Data, compress));
            }
        }
        return result;
    }

    /// <summary>
    /// Builds a record from the parallel arrays keys and values, where keys[i] names values[i]: the
    /// data, its CRC-32, the name, a timestamp, false and an empty child collection.
    /// </summary>
    public object CreateEntryInfo(string name, ByteBuffer5 data, bool compress)
    {
        object[] values;
        int[] flags;
        object info;
        double[] numbers;
        // The byte length is stored in numbers[1]; numbers[0] stays at its default of 0.
        int size = data.length;
        // Taken from the local clock on each call, so two records built from the same data carry
        // different times.
        TimeStamp time = new TimeStamp(DateTime.Now);
        LinkedPropertyBag<object> children;
        // The checksum covers the whole buffer passed in.
        Tolerance<int> crc = new Tolerance<int>(Crc32Calculator.ComputeCrc32(data), true);
        info = null;
        children = new LinkedPropertyBag<object>();
        // The third key, 1648581351, pairs with the name in values[2]; ResourceLoader4.LoadFrom
        // reads each entry's name back under that same id.
        int[] keys = new int[] { 1113806378, 1280380019, 1648581351, 1715516585, 1742359681, 2135419177 };
        values = new object[6];
        values[0] = data;
        values[1] = crc.GetValue();
        values[2] = name;
        values[3] = time;
        values[4] = false;
        values[5] = children;
        flags = new int[2];
        flags[0] = 197623819;
        flags[1] = 1704429917;
        numbers = new double[2];
        numbers[1] = size;
        info = new DataBuffer(keys, values, flags, numbers);
        return info;
    }

    /// <summary>
    /// Id 1272526594 is the same id GetField answers with Items. Setting it replaces the whole list
    /// with the unwrapped value; every other id goes to the base class.
    /// </summary>
    public override object SetField(string name, int id, object value, bool flag)
    {
        if (id == 1272526594)
        {
            Items = (ElementList3<object>)ElementList3<object>.Unwrap<object>((IAttributeMap2)value);
            return value;
        }
        return base.SetField(name, id, value, flag);
    }

    /// <summary>
    /// Each method id returns a PropertyAccessor bound to this object, its looked-up name and the
    /// id. These are the same ids that InvokeMethod dispatches.
    /// </summary>
    public override object GetField(string name, int id, bool a, bool b, bool c)
    {
        switch (id)
        {
            case 4846113:
                return new PropertyAccessor(this, StringTable5.Lookup(-844875976), 4846113);
            case 5144726:
                return new PropertyAccessor(this, StringTable5.Lookup(-844875814), 5144726);
            case 649297530:
                return new PropertyAccessor(this, StringTable5.Lookup(-843722185), 649297530);
            case 2124470333:
                return new PropertyAccessor(this, StringTable5.Lookup(-843722213), 2124470333);
            case 708465753:
                return new PropertyAccessor(this, StringTable5.Lookup(-843722044), 708465753);
            case 1220588378:
                return new PropertyAccessor(this, StringTable5.Lookup(-843722027), 1220588378);
            case 1272526594:
                return Items;
            default:
                return base.GetField(name, id, a, b, c);
        }
    }

    /// <summary>
    /// The first two arguments are required for id 4846113. The third and fourth become null when
    /// args is shorter, which adds a link without content or data.
    /// </summary>
    public override object InvokeMethod(string name, int id, object[] args)
    {
        switch (id)
        {
            case 4846113:
                AddEntry(ValueConverter2.AsString(args[0]), ValueConverter2.AsString(args[1]), ValueConverter2.AsString(args.Length > 2 ? args[2] : null), (ByteBuffer5)(args.Length > 3 ? args[3] : null));
                return null;
            case 5144726:
                return GetEntry(ValueConverter2.AsInt(args[0]));
            case 649297530:
                return ToCollection(ValueConverter2.AsBool(args[0]));
            case 708465753:
                return GetCount();
            case 1220588378:
                return GetItems();
            case 2124470333:
                return CreateEntryInfo(ValueConverter2.AsString(args[0]), (ByteBuffer5)args[1], ValueConverter2.AsBool(args[2]));
            default:
                return base.InvokeMethod(name, id, args);
        }
    }

    /// <summary>
    /// Adds this class's one property name before the base class adds its own.
    /// </summary>
    public override void ListProperties(ElementList3<string> names)
    {
        names.Add(StringTable5.Lookup(-843722012));
        base.ListProperties(names);
    }
}

/// <summary>
/// Wraps a color array together with a start offset. Equality and cloning are defined over both
/// values.
/// </summary>
internal sealed class ItemSlice : ColorTableBase
{
    private int offset;
    private ColorValue[] items;

    /// <summary>
    /// The offset keeps its default of 0.
    /// </summary>
    public ItemSlice(ColorValue[] items)
    {
        this.items = items;
    }

    public ItemSlice(ColorValue[] items, int offset)
    {
        this.items = items;
        this.offset = offset;
    }

    /// <summary>
    /// The setter swaps the array reference, which changes the result of Equals and GetHashCode.
    /// </summary>
    public override ColorValue[] Items
    {
        get
        {
            return items;
        }
        set
        {
            items = value;
        }
    }

    public override int Offset()
    {
        return offset;
    }

    public void SetOffset(int value)
    {
        offset = value;
    }

    public override object Clone()
    {
        // The copy shares the same array and keeps the offset, so it equals the original.
        ColorTableBase copy = new ItemSlice(items, offset);
        return copy;
    }

    /// <summary>
    /// The hash ignores offset, so slices that differ only in offset share a hash. This stays
    /// consistent with Equals, which needs both values to match.
    /// </summary>
    public override int GetHashCode()
    {
        int hash = 1;
        hash = 31 * hash + items.GetHashCode();
        return hash;
    }

    /// <summary>
    /// Requires the exact same runtime type. object.Equals on arrays compares references, so two
    /// slices over different arrays with equal contents are not equal.
    /// </summary>
    public override bool Equals(object obj)
    {
        if ((object)this == obj)
        {
            return true;
        }
        if (obj == null || GetType() != obj.GetType())
        {
            return false;
        }
        ItemSlice other = (ItemSlice)obj;
        if (!object.Equals(items, other.items) || offset != other.offset)
        {
            return false;
        }
        return true;
    }
}

/// <summary>
/// Drawing attribute that collects end-point, point-count and point-type attributes and draws a
/// closed polygon from either packed point data or the end point.
/// </summary>
internal sealed class PointSetAttributes : AttributeValue2
{
    private Attribute3 endPoint;
    private Attribute3 numberOfPoints;
    private Attribute3 pointType;

    /// <summary>
    /// Packed point data wins when the count, the type and the data are all present; the end point
    /// is used only when one of them is missing.
    /// </summary>
    public override void ApplyEntry(RenderContext2 context)
    {
        float[] points = null;
        if (numberOfPoints != null && pointType != null && GetData() != null)
        {
            int count = AttributeValue2.GetIntValue(numberOfPoints);
            int type = AttributeValue2.GetIntValue(pointType);
            // Integer division, so leftover bytes are dropped: 41 bytes for 10 points gives 4,
            // which still passes. A point count of zero gives 0 and draws nothing.
            int perPoint = count != 0 ? GetData().Length / count : 0;
            // Only 2 or 4 bytes per point are accepted: 10 points in 20 bytes gives 2. With any
            // other ratio points stays null, and the else branch does not run, so the end point is
            // not tried.
            if (perPoint == 2 || perPoint == 4)
            {
                // Asks for count * 2 values, an x and a y for each point; 10 points read 20
                // values.
                points = PathUtils.ReadPoints(GetData(), count * 2, (ScalarType)type);
            }
        }
        else if (endPoint != null)
        {
            points = AttributeValue2.GetFloatPair(endPoint);
        }

        // Nothing is drawn when neither source produced points.
        if (points != null)
        {
            ((IDrawContext)context.GetGraphics()).DrawPolygon(points, true);
        }
    }

    /// <summary>
    /// Built from 157, the same number WriteTo emits as its tag.
    /// </summary>
    public override string AttributeName
    {
        get
        {
            return AttributeValue2.ToHexString(157);
        }
    }

    /// <summary>
    /// Writes the three attributes first, then tag 157, then the raw data when it is present.
    /// </summary>
    public override void WriteTo(Emitter4 emitter)
    {
        AttributeValue2.WriteAttribute(endPoint, emitter);
        AttributeValue2.WriteAttribute(numberOfPoints, emitter);
        AttributeValue2.WriteAttribute(pointType, emitter);
        emitter.WriteTag(157);
        if (GetData() != null)
        {
            AttributeValue2.WriteByteArray(GetData(), emitter);
        }
    }

    /// <summary>
    /// Keeps a reference to each matching attribute. A later attribute with the same name replaces
    /// the earlier one, and other names are ignored.
    /// </summary>
    protected internal override void VisitNode(Attribute3 attribute)
    {
        if (attribute.GetName() == Aspose.Pcl.Creader.Attr.AttrName.EndPoint)
        {
            endPoint = attribute;
            return;
        }
        if (attribute.GetName() == Aspose.Pcl.Creader.Attr.AttrName.NumberOfPoints)
        {
            numberOfPoints = attribute;
            return;
        }
        if (attribute.GetName() == Aspose.Pcl.Creader.Attr.AttrName.PointType)
        {
            pointType = attribute;
        }
    }

    public Attribute3 GetEndPoint()
    {
        return endPoint;
    }

    public void SetEndPoint(Attribute3 value)
    {
        endPoint = value;
    }

    public Attribute3 GetNumberOfPoints()
    {
        return numberOfPoints;
    }

    public void SetNumberOfPoints(Attribute3 value)
    {
        numberOfPoints = value;
    }

    public Attribute3 GetPointType()
    {
        return pointType;
    }

    public void SetPointType(Attribute3 value)
    {
        pointType = value;
    }
}

/// <summary>
/// Process-wide UTC offset with a clock reading based on it.
/// </summary>
internal sealed class LocalTimeZone
{
    private static TimeSpan offset;

    /// <summary>
    /// The offset is read once, when the class is first used, and changes only through SetOffset
    /// after that.
    /// </summary>
    static LocalTimeZone()
    {
        SetOffset(TimeZone.CurrentTimeZone.GetUtcOffset(DateTime.Now));
    }

    public static TimeSpan GetOffset()
    {
        return offset;
    }

    public static void SetOffset(TimeSpan value)
    {
        offset = value;
    }

    /// <summary>
    /// Adds the stored offset to the UTC clock: an offset of +2 hours at 10:00 UTC returns 12:00.
    /// </summary>
    public static DateTime GetLocalNow()
    {
        return DateTime.UtcNow + GetOffset();
    }
}

/// <summary>
/// CSS length whose unit conversions depend on a points-per-inch resolution. Every derived rate is
/// computed on first use and then cached.
/// </summary>
internal sealed class UnitConverter5 : LengthBase
{
    /// <summary>
    /// Cached rates; a value of zero means not yet computed.
    /// </summary>
    private int pointsPerInch;
    private double pointsPerCm;
    private double pointsPerMm;
    private double pointsPerQ;
    private double picasPerInch;
    private double picasPerCm;
    private double picasPerMm;
    private double picasPerQ;
    private double pixelsPerInch;
    private double pixelsPerCm;
    private double pixelsPerMm;
    private double pixelsPerQ;

    /// <summary>
    /// Rejects an invalid unit before storing anything. The resolution is set before the value.
    /// </summary>
    public UnitConverter5(CssUnit3 unit, double value, int resolution) : base(unit)
    {
        if (!IsValidUnit(unit))
        {
            throw new ArgumentException(string.Format(StringTable5.Lookup(-844770273), unit));
        }
        SetPointsPerInch(resolution);
        SetValue(value);
    }

    /// <summary>
    /// If the lookup yields 0, the cache never fills, so each call repeats it and every rate
    /// derived from it is also 0.
    /// </summary>
    private int PointsPerInch()
    {
        if (pointsPerInch == 0)
        {
            pointsPerInch = GetPointsPerInch();
        }
        return pointsPerInch;
    }

    /// <summary>
    /// 2.54 cm per inch: a resolution of 72 gives about 28.35.
    /// </summary>
    private double PointsPerCm()
    {
        if (pointsPerCm == 0d)
        {
            pointsPerCm = PointsPerInch() / 2.54;
        }
        return pointsPerCm;
    }

    private double PointsPerMm()
    {
        if (pointsPerMm == 0d)
        {
            pointsPerMm = PointsPerInch() / 25.4;
        }
        return pointsPerMm;
    }

    /// <summary>
    /// 101.6 quarter-millimetres per inch: a resolution of 72 gives about 0.709.
    /// </summary>
    private double PointsPerQ()
    {
        if (pointsPerQ == 0d)
        {
            pointsPerQ = PointsPerInch() / 101.6;
        }
        return pointsPerQ;
    }

    private double PicasPerInch()
    {
        if (picasPerInch == 0d)
        {
            // The quotient is taken in floating point: 72 gives 6, while 100 gives about 8.33.
            picasPerInch = PointsPerInch() / 12d;
        }
        return picasPerInch;
    }

    private double PicasPerCm()
    {
        if (picasPerCm == 0d)
        {
            picasPerCm = PointsPerCm() / 12d;
        }
        return picasPerCm;
    }

    private double PicasPerMm()
    {
        if (picasPerMm == 0d)
        {
            picasPerMm = PointsPerMm() / 12d;
        }
        return picasPerMm;
    }

    /// <summary>
    /// 40 quarter-millimetres per centimetre.
    /// </summary>
    private double PicasPerQ()
    {
        if (picasPerQ == 0d)
        {
            picasPerQ = PicasPerCm() / 40d;
        }
        return picasPerQ;
    }

    /// <summary>
    /// Treats one pixel as 0.75 points: a resolution of 72 gives 96 pixels per inch.
    /// </summary>
    private double PixelsPerInch()
    {
        if (pixelsPerInch == 0d)
        {
            pixelsPerInch = PointsPerInch() / 0.75;
        }
        return pixelsPerInch;
    }

    private double PixelsPerCm()
    {
        if (pixelsPerCm == 0d)
        {
            pixelsPerCm = PointsPerCm() / 0.75;
        }
        return pixelsPerCm;
    }

    private double PixelsPerMm()
    {
        if (pixelsPerMm == 0d)
        {
            pixelsPerMm = PointsPerMm() / 0.75;
        }
        return pixelsPerMm;
    }

    private double PixelsPerQ()
    {
        if (pixelsPerQ == 0d)
        {
            pixelsPerQ = PixelsPerCm() / 40d;
        }
        return pixelsPerQ;
    }

    /// <summary>
    /// Checks the length's current unit, so only a percentage counts as relative.
    /// </summary>
    public bool IsAbsolute()
    {
        return GetUnit() != CssUnit3.Percentage;
    }

    protected override LengthUnit2 GetUnitKind
    {
        get
        {
            return LengthUnit2.Length;
        }
    }

    protected override int GetMaxValue
    {
        get
        {
            return 10000;
        }
    }

    protected override CssUnit3 GetDefaultUnit
    {
        get
        {
            return CssUnit3.Pt;
        }
    }

    /// <summary>
    /// The seven absolute length units plus Percentage; any other unit throws in the constructor
    /// and in GetValue.
    /// </summary>
    public override bool IsValidUnit(CssUnit3 unit)
    {
        return unit == CssUnit3.Cm
            || unit == CssUnit3.Mm
            || unit == CssUnit3.Q
            || unit == CssUnit3.Pc
            || unit == CssUnit3.Pt
            || unit == CssUnit3.Px
            || unit == CssUnit3.In
            || unit == CssUnit3.Percentage;
    }

    /// <summary>
    /// Asking an absolute length for its value as a percentage throws, because no reference length
    /// is known here.
    /// </summary>
    public override double GetValue(CssUnit3 unit)
    {
        if (!IsValidUnit(unit))
        {
            throw new ArgumentException(string.Format(StringTable5.Lookup(-844770273), unit));
        }
        if (unit == CssUnit3.Percentage && IsAbsolute())
        {
            throw new ArgumentException(StringTable5.Lookup(-844770098));
        }
        return base.GetValue(unit);
    }

    /// <summary>
    /// A relative length asked for in an absolute unit is scaled from the reference: 50% of a 10 cm
    /// reference asked in cm gives 10 * 50 / 100 = 5.
    /// </summary>
    public double GetValueRelativeTo(CssUnit3 unit, UnitConverter5 reference)
    {
        if (IsAbsolute() || unit == CssUnit3.Percentage)
        {
            return GetValue(unit);
        }
        double referenceValue = reference.GetValue(unit);
        double percentage = GetValue(CssUnit3.Percentage);
        return referenceValue * percentage / 100d;
    }

    /// <summary>
    /// Same-unit and percentage conversions return the value unchanged. Each of the seven absolute
    /// units has a case for each of the other six.
    /// </summary>
    protected override double ConvertUnit(CssUnit3 from, CssUnit3 to, double value)
    {
        if (from == to)
        {
            return value;
        }
        if (from == CssUnit3.Percentage || to == CssUnit3.Percentage)
        {
            return value;
        }

        switch (from)
        {
            case CssUnit3.Cm:
                switch (to)
                {
                    case CssUnit3.Mm:
                        return value * 10d;
                    case CssUnit3.Pt:
                        return value * PointsPerCm();
                    case CssUnit3.Q:
                        return value * 40d;
                    case CssUnit3.In:
                        return value / 2.54;
                    case CssUnit3.Pc:
                        return value * PicasPerCm();
                    case CssUnit3.Px:
                        return value * PixelsPerCm();
                }
                break;
            case CssUnit3.Mm:
                switch (to)
                {
                    case CssUnit3.Cm:
                        return value / 10d;
                    case CssUnit3.Q:
                        return value * 4d;
                    case CssUnit3.In:
                        return value / 25.4;
                    case CssUnit3.Pc:
                        return value * PicasPerMm();
                    case CssUnit3.Pt:
                        return value * PointsPerMm();
                    case CssUnit3.Px:
                        return value * PixelsPerMm();
                }
                break;
            case CssUnit3.Q:
                switch (to)
                {
                    case CssUnit3.Cm:
                        return value / 40d;
                    case CssUnit3.Mm:
                        return value / 4d;
                    case CssUnit3.In:
                        return value / 101.6;
                    case CssUnit3.Pc:
                        return value * PicasPerQ();
                    case CssUnit3.Pt:
                        return value * PointsPerQ();
                    case CssUnit3.Px:
                        return value * PixelsPerQ();
                }
                break;
            case CssUnit3.In:
                switch (to)
                {
                    case CssUnit3.Pt:
                        return value * PointsPerInch();
                    case CssUnit3.Cm:
                        return value * 2.54;
                    case CssUnit3.Q:
                        return value * 101.6;
                    case CssUnit3.Mm:
                        return value * 25.4;
                    case CssUnit3.Pc:
                        return value * PicasPerInch();
                    case CssUnit3.Px:
                        return value * PixelsPerInch();
                }
                break;
            case CssUnit3.Pc:
                switch (to)
                {
                    case CssUnit3.Pt:
                        return value * 12d;
                    case CssUnit3.In:
                        // At a resolution of 72 there are 6 picas per inch, so 12 pc gives 2 in.
                        return value / PicasPerInch();
                    case CssUnit3.Cm:
                        return value / PicasPerCm();
                    case CssUnit3.Mm:
                        return value / PicasPerMm();
                    case CssUnit3.Q:
                        return value / PicasPerQ();
                    case CssUnit3.Px:
                        // Fixed factor: 12 points per pica divided by 0.75 points per pixel,
                        // whatever the resolution.
                        return value * 16d;
                }
                break;
            case CssUnit3.Pt:
                switch (to)
                {
                    case CssUnit3.Pc:
                        return value / 12d;
                    case CssUnit3.In:
                        return value / PointsPerInch();
                    case CssUnit3.Px:
                        // Fixed at 0.75 points per pixel, which matches the resolution-based inch
                        // rates: 72 pt per inch over 0.75 gives 96 px.
                        return value / 0.75;
                    case CssUnit3.Cm:
                        return value / PointsPerCm();
                    case CssUnit3.Mm:
                        return value / PointsPerMm();
                    case CssUnit3.Q:
                        return value / PointsPerQ();
                }
                break;
            case CssUnit3.Px:
                switch (to)
                {
                    case CssUnit3.Pt:
                        return value * 0.75;
                    case CssUnit3.Cm:
                        return value / PixelsPerCm();
                    case CssUnit3.Mm:
                        return value / PixelsPerMm();
                    case CssUnit3.Q:
                        return value / PixelsPerQ();
                    case CssUnit3.In:
                        return value / PixelsPerInch();
                    case CssUnit3.Pc:
                        return value / 16d;
                }
                break;
        }
        // Reached only when the pair is unequal, neither side is a percentage, and one of the two
        // units is outside the seven handled above.
        throw new ApplicationException(StringTable5.Lookup(-844775142));
    }
}

/// <summary>
/// Builds strings by placing given parts between fixed looked-up pieces, and exposes its methods
/// through numeric ids.
/// </summary>
internal sealed class PathComposer : MemberAccessor
{
    public PathComposer()
    {
        Initialize(this);
    }

    /// <summary>
    /// Empty; the constructor calls it and no setup happens.
    /// </summary>
    protected static void Initialize(PathComposer composer)
    {
    }

    /// <summary>
    /// Interleaves four looked-up pieces with the three parts: piece, first, piece, second, piece,
    /// third, piece.
    /// </summary>
    public string ComposeSegments(string first, string second, string third)
    {
        string result = ValueConverter2.Concat(ValueConverter2.Concat(StringTable5.Lookup(-843945692), first), StringTable5.Lookup(-843945669));
        result = ValueConverter2.Concat(ValueConverter2.Concat(result, second), StringTable5.Lookup(-843945524));
        result = ValueConverter2.Concat(ValueConverter2.Concat(result, third), StringTable5.Lookup(-843720722));
        return result;
    }

    /// <summary>
    /// Result is a fixed four-piece prefix, then body, then two fixed segment groups, then a
    /// closing piece.
    /// </summary>
    public string ComposePrefixed(string body)
    {
        string prefix = ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(StringTable5.Lookup(-843946560), StringTable5.Lookup(-843945509)), StringTable5.Lookup(-845000083)), StringTable5.Lookup(-844754352));
        string result = ValueConverter2.Concat(prefix, body);
        result = ValueConverter2.Concat(result, ComposeSegments(StringTable5.Lookup(-843945474), StringTable5.Lookup(-844732286), StringTable5.Lookup(-843717531)));
        result = ValueConverter2.Concat(ValueConverter2.Concat(result, ComposeSegments(StringTable5.Lookup(-843945597), StringTable5.Lookup(-844731720), StringTable5.Lookup(-843717556))), StringTable5.Lookup(-843945592));
        return result;
    }

    /// <summary>
    /// Kinds 1 and 2 give the same result. Kind 5 differs only in the third segment, and every
    /// other kind throws with the formatted options in the message.
    /// </summary>
    public string GetKindPrefix(CompareOptions2 options)
    {
        switch (options.Kind)
        {
            case 1:
            case 2:
                return ComposePrefixed(ComposeSegments(StringTable5.Lookup(-843945567), StringTable5.Lookup(-844735586), StringTable5.Lookup(-843945546)));
            case 5:
                return ComposePrefixed(ComposeSegments(StringTable5.Lookup(-843945567), StringTable5.Lookup(-844735586), StringTable5.Lookup(-843717606)));
            default:
                throw (Exception)ExceptionWrapper.Wrap(ValueConverter2.Concat(ObjectFormatter.Format(options), StringTable5.Lookup(-844231553)));
        }
    }

    /// <summary>
    /// Each id returns a PropertyAccessor for the method InvokeMethod dispatches under that id.
    /// </summary>
    public override object GetField(string name, int id, bool a, bool b, bool c)
    {
        switch (id)
        {
            case 589990625:
                return new PropertyAccessor(this, StringTable5.Lookup(-843715587), 589990625);
            case 2026787564:
                return new PropertyAccessor(this, StringTable5.Lookup(-843947975), 2026787564);
            case 1274669614:
                return new PropertyAccessor(this, StringTable5.Lookup(-843945408), 1274669614);
            default:
                return base.GetField(name, id, a, b, c);
        }
    }

    public override object InvokeMethod(string name, int id, object[] args)
    {
        switch (id)
        {
            case 589990625:
                return GetKindPrefix((CompareOptions2)args[0]);
            case 2026787564:
                return ComposePrefixed(ValueConverter2.AsString(args[0]));
            case 1274669614:
                return ComposeSegments(ValueConverter2.AsString(args[0]), ValueConverter2.AsString(args[1]), ValueConverter2.AsString(args[2]));
            default:
                return base.InvokeMethod(name, id, args);
        }
    }
}

/// <summary>
/// Loads entry records into a report from a file, bytes or an entry bag, and writes the report back
/// out as an entry collection.
/// </summary>
internal sealed class ResourceLoader4 : LoaderBase
{
    internal ReportBuilder4 report;
    internal StatusStamp status;
    /// <summary>
    /// Starts as true and is passed to ToCollection by ToBlob.
    /// </summary>
    public bool Compress;

    public ResourceLoader4(string path, ByteBuffer5 data, PropertyBag3 entries) : base(default(BaseArgs))
    {
        Initialize(this, path, data, entries);
    }

    /// <summary>
    /// The report must exist before LoadFrom runs, because LoadFrom writes the label into it.
    /// </summary>
    protected static void Initialize(ResourceLoader4 loader, string path, ByteBuffer5 data, PropertyBag3 entries)
    {
        LoaderBase.ResetFlags(loader);
        loader.Compress = true;
        loader.report = new ReportBuilder4();
        // Any one non-null source triggers loading. Target is set only when all three are null.
        if (path != null || data != null || entries != null)
        {
            loader.LoadFrom(path, data, entries);
        }
        else
        {
            loader.Target = new ForwardingVisitor(loader.report);
        }
        // Created after loading, so LoadFrom cannot depend on it.
        loader.status = new StatusStamp();
    }

    public string GetLabel()
    {
        return report.GetLabel();
    }

    /// <summary>
    /// Adds five root entries that hold text and no data, then one data entry per report node in a
    /// shared folder, then an index entry built from the links gathered in the loop.
    /// </summary>
    public PropertyBag3 CreateEntries()
    {
        PropertyBag3 entries = new PropertyBag3();
        entries.AddEntry(string.Empty, StringTable5.Lookup(-843950670), report.GetText(), null);
        entries.AddEntry(string.Empty, StringTable5.Lookup(-843717362), DefaultStyle.GetKey(), null);
        entries.AddEntry(string.Empty, StringTable5.Lookup(-844710881), AppInfo.GetValue(), null);
        entries.AddEntry(string.Empty, StringTable5.Lookup(-843950528), status.FormatTimestamp(), null);
        entries.AddEntry(string.Empty, StringTable5.Lookup(-843950511), PlatformInfo.GetName(), null);
        int index;
        ChangeEvent change;
        ReportBuilder links = new ReportBuilder();
        index = 0;
        ElementList3<object> nodes = report.GetNodes();
        while (index < nodes.Count)
        {
            change = (ChangeEvent)nodes[index];
            index++;
            // The entry name joins a looked-up prefix, the change's id, a separator and the
            // change's name, so the id keeps names distinct when two changes share a name.
            string name = ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(StringTable5.Lookup(-844764385), ValueConverter2.AsString(change.Id)), StringTable5.Lookup(-844757322)), change.Name);
            links.AddLink(change.Name, ValueConverter2.Concat(StringTable5.Lookup(-843950482), name));
            entries.AddEntry(StringTable5.Lookup(-843950482), name, null, change.Data);
        }
        entries.AddEntry(StringTable5.Lookup(-843950466), StringTable5.Lookup(-843950578), links.ToText(), null);
        return entries;
    }

    /// <summary>
    /// Serializes the entries built by CreateEntries into a memory stream and returns that stream's
    /// buffer.
    /// </summary>
    public ByteBuffer5 ToBlob()
    {
        BufferedMemoryStream stream = new BufferedMemoryStream();
        StreamWriter2 writer = new StreamWriter2((IOutputSink)stream);
        writer.Write(CreateEntries().ToCollection(Compress));
        OnLoaded();
        return stream.GetBuffer();
    }

    /// <summary>
    /// Only entries whose name matches the label entry name change state, through report.SetLabel.
    /// All other entries are read and then passed over.
    /// </summary>
    public void LoadFrom(string path, ByteBuffer5 data, PropertyBag3 entries)
    {
        string name;
        LinkedPropertyBag<object> items = null;
        ChainNode2<object> node;
        InputStream input;
        object item;
        // Sources are tried in order: path, then data, then entries. At least one must be
        // non-null, because the last branch uses entries without checking it.
        if (path != null)
        {
            input = FileHelper.OpenRead(path, default(Tolerance<bool>));
            try
            {
                items = ZipEntryReader.OpenEntries(input);
            }
            finally
            {
                // Closes the file even when reading its entries throws.
                input.Close();
            }
        }
        else if (data != null)
        {
            SegmentReader reader = new SegmentReader(data, default(Tolerance<int>), default(Tolerance<int>));
            items = ZipEntryReader.OpenEntries(reader);
        }
        else
        {
            items = entries.ToCollection(false);
        }

        node = items.Head;
        while (node != null)
        {
            item = node.Value;
            // Moves to the next node before any check, so the continue below cannot loop on the
            // same node.
            node = node.Next;
            // Reads the name under id 1648581351, the key CreateEntryInfo uses for the name.
            name = ValueConverter2.AsString(ValueConverter2.GetMemberValue(item, StringTable5.Lookup(-844749187), 1648581351, true));
            // Runs for every entry, including those skipped just below.
            ByteBuffer5 content = ZipEntryReader.DecryptEntry(item);
            if (name == null || name == StringTable5.Lookup(-843950565))
            {
                continue;
            }
            // Uses the same lookup as the first root entry written by CreateEntries, so a written
            // report's text comes back as its label.
            if (name == StringTable5.Lookup(-843950670))
            {
                report.SetLabel(content);
            }
        }
    }

    public void OnLoaded()
    {
    }

    /// <summary>
    /// Ids 427265337, 1213811397 and 1519815392 set the report, status and Compress fields;
    /// GetField reads them back under the same ids.
    /// </summary>
    public override object SetField(string name, int id, object value, bool flag)
    {
        switch (id)
        {
            case 427265337:
                report = (ReportBuilder4)value;
                return value;
            case 1213811397:
                status = (StatusStamp)value;
                return value;
            case 1519815392:
                Compress = ValueConverter2.AsBool(value);
                return value;
            default:
                return base.SetField(name, id, value, flag);
        }
    }

    /// <summary>
    /// The three field ids return stored values, and the five method ids return PropertyAccessor
    /// objects.
    /// </summary>
    public override object GetField(string name, int id, bool a, bool b, bool c)
    {
        switch (id)
        {
            case 427265337:
                return report;
            case 1213811397:
                return status;
            case 1519815392:
                return Compress;
            case 1214453688:
                return new PropertyAccessor(this, StringTable5.Lookup(-844424345), 1214453688);
            case 1238895540:
                return new PropertyAccessor(this, StringTable5.Lookup(-843720949), 1238895540);
            case 1496353029:
                return new PropertyAccessor(this, StringTable5.Lookup(-843950529), 1496353029);
            case 1842537900:
                return new PropertyAccessor(this, StringTable5.Lookup(-843717122), 1842537900);
            case 1759056707:
                return new PropertyAccessor(this, StringTable5.Lookup(-843950388), 1759056707);
            default:
                return base.GetField(name, id, a, b, c);
        }
    }

    /// <summary>
    /// LoadFrom's three arguments are optional and become null when args is shorter.
    /// </summary>
    public override object InvokeMethod(string name, int id, object[] args)
    {
        switch (id)
        {
            case 1214453688:
                OnLoaded();
                return null;
            case 1238895540:
                return ToBlob();
            case 1496353029:
                LoadFrom(ValueConverter2.AsString(args.Length > 0 ? args[0] : null), (ByteBuffer5)(args.Length > 1 ? args[1] : null), (PropertyBag3)(args.Length > 2 ? args[2] : null));
                return null;
            case 1842537900:
                return CreateEntries();
            case 1759056707:
                return GetLabel();
            default:
                return base.InvokeMethod(name, id, args);
        }
    }

    /// <summary>
    /// Adds three names before the base class adds its own.
    /// </summary>
    public override void ListProperties(ElementList3<string> names)
    {
        names.Add(StringTable5.Lookup(-843741788));
        names.Add(StringTable5.Lookup(-844710035));
        names.Add(StringTable5.Lookup(-844737519));
        base.ListProperties(names);
    }
}
