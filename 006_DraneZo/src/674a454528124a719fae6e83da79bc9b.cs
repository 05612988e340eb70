/// <summary>
/// Decodes note-numbering settings from binary property entries and reports them as label/value
/// pairs, with two small companion types. ApplySprm is the only path that changes NoteProperties
/// state: each recognised entry overwrites one of four fields, and BuildLinkEntries then reads
/// those fields, so entries must be applied before the pairs are built. Margins4 reads its four
/// sides from a stream in a fixed order. ComOptions carries one mode value that starts at Default
/// and can be shallow-copied with Duplicate.
/// </summary>
internal sealed class NoteProperties : IResources
{
    /// <summary>
    /// Lookup table used by FormatFromCode, indexed directly by the numeric format code.
    /// </summary>
    private static Aspose.Doc.ML.WnumberFormatValue[] numberFormats;

    private CounterValue2 startNumber;

    /// <summary>
    /// This field and the next two start at their NullValue members, which marks a property that no
    /// applied entry has set.
    /// </summary>
    private WEdnPosType endnotePosition = WEdnPosType.NullValue;

    private Aspose.Doc.ML.WnumberFormatValue numberFormat = Aspose.Doc.ML.WnumberFormatValue.NullValue;

    private WrestartNumberValue restartNumber = WrestartNumberValue.NullValue;

    public NoteProperties()
    {
    }

    /// <summary>
    /// Codes up to 59 index the table directly, and any larger code falls back to Decimal; for
    /// example, code 70 returns Decimal without touching the array.
    /// </summary>
    internal static Aspose.Doc.ML.WnumberFormatValue FormatFromCode(int code)
    {
        if (code <= 59)
        {
            return numberFormats[code];
        }
        return Aspose.Doc.ML.WnumberFormatValue.Decimal;
    }

    internal bool ApplySprm(SprmEntry entry)
    {
        // Stays true for the four recognised operations and becomes false in the default branch,
        // telling the caller that the entry was not consumed.
        bool handled = true;
        SprmOperation operation = (SprmOperation)entry.GetSprm().GetOperation();
        switch (operation)
        {
            case SprmOperation.sprmSFpc:
                // Only a first byte of 1 selects Page_bottom; every other byte, including 0,
                // selects Beneath_text, so this path never produces Sect_end or Doc_end.
                endnotePosition = entry.ToBytes()[0] == 1 ? WEdnPosType.Page_bottom : WEdnPosType.Beneath_text;
                break;
            case SprmOperation.sprmSRncFtn:
                // Continuous is kept when the operand is neither 1 nor 2 bytes long; a 1-byte
                // operand is cast directly (byte 1 gives Each_sect) and a 2-byte operand is read
                // as an Int16 first.
                restartNumber = WrestartNumberValue.Continuous;
                if (entry.ToBytes().Length == 1)
                {
                    restartNumber = (WrestartNumberValue)entry.ToBytes()[0];
                }
                if (entry.ToBytes().Length == 2)
                {
                    restartNumber = (WrestartNumberValue)System.BitConverter.ToInt16(entry.ToBytes(), 0);
                }
                break;
            case SprmOperation.sprmSNFtn:
                startNumber = new CounterValue2(System.BitConverter.ToInt16(entry.ToBytes(), 0));
                break;
            case SprmOperation.sprmSNfcFtnRef:
                // The 16-bit operand is routed through FormatFromCode, so any code above 59 is
                // stored as Decimal.
                numberFormat = FormatFromCode(System.BitConverter.ToInt16(entry.ToBytes(), 0));
                break;
            default:
                handled = false;
                break;
        }
        return handled;
    }

    public ItemDescriptor2[] BuildEntries()
    {
        // Returns no plain entries; every property is exposed through BuildLinkEntries.
        return new ItemDescriptor2[0];
    }

    public ItemDescriptor4[] BuildLinkEntries()
    {
        // Builds four pairs in a fixed order: position, number format, start number and restart
        // rule. Each enum value is turned into the text of its Description attribute (Page_bottom
        // gives "page-bottom"), while startNumber is passed through as it is.
        System.Collections.Generic.List<ItemDescriptor4> list = new System.Collections.Generic.List<ItemDescriptor4>();
        list.Add(new ItemDescriptor4(StringDecoder2.GetString(1580672397), ItemDescriptor2.GetDescriptionText<WEdnPosType>(endnotePosition)));
        list.Add(new ItemDescriptor4(StringDecoder2.GetString(1580672391), ItemDescriptor2.GetDescriptionText<Aspose.Doc.ML.WnumberFormatValue>(numberFormat)));
        list.Add(new ItemDescriptor4(StringDecoder2.GetString(1580672410), startNumber));
        list.Add(new ItemDescriptor4(StringDecoder2.GetString(1580672427), ItemDescriptor2.GetDescriptionText<WrestartNumberValue>(restartNumber)));
        return list.ToArray();
    }

    internal enum WEdnPosType
    {
        [System.ComponentModel.Description("sect-end")]
        Sect_end = 0,
        [System.ComponentModel.Description("page-bottom")]
        Page_bottom = 1,
        [System.ComponentModel.Description("beneath-text")]
        Beneath_text = 2,
        [System.ComponentModel.Description("doc-end")]
        Doc_end = 3,
        [System.ComponentModel.Description("null value")]
        NullValue = 4
    }

    internal enum WrestartNumberValue
    {
        [System.ComponentModel.Description("continuous")]
        Continuous = 0,
        [System.ComponentModel.Description("eachSect")]
        Each_sect = 1,
        [System.ComponentModel.Description("eachPage")]
        Each_page = 2,
        [System.ComponentModel.Description("null value")]
        NullValue = 3
    }
}
internal sealed class Margins4 : Pair6
{
    private double left;

    private double top;

    private double right;

    private double bottom;

    public double GetLeft()
    {
        return left;
    }

    public void SetLeft(double value)
    {
        left = value;
    }

    public double GetTop()
    {
        return top;
    }

    public void SetTop(double value)
    {
        top = value;
    }

    public double GetRight()
    {
        return right;
    }

    public void SetRight(double value)
    {
        right = value;
    }

    public double GetBottom()
    {
        return bottom;
    }

    public void SetBottom(double value)
    {
        bottom = value;
    }

    /// <summary>
    /// Each side is read with a fresh item reader in the order left, top, right, bottom; reordering
    /// these calls would put the stream's values into the wrong sides.
    /// </summary>
    public static Margins4 Create(ReaderStream reader)
    {
        Margins4 margins = new Margins4();
        margins.SetLeft(reader.CreateItemReader(ReaderOptions.None).ReadDouble());
        margins.SetTop(reader.CreateItemReader(ReaderOptions.None).ReadDouble());
        margins.SetRight(reader.CreateItemReader(ReaderOptions.None).ReadDouble());
        margins.SetBottom(reader.CreateItemReader(ReaderOptions.None).ReadDouble());
        return margins;
    }
}
[System.Runtime.InteropServices.ComVisible(true)]
[Scope(ElementKind.Class)]
internal sealed class ComOptions
{
    private ComMode mode;

    internal ComOptions()
    {
        SetMode(ComMode.Default);
    }

    public ComMode GetMode()
    {
        return mode;
    }

    public void SetMode(ComMode value)
    {
        mode = value;
    }

    /// <summary>
    /// MemberwiseClone copies the mode field, so a later SetMode on the copy leaves the original's
    /// mode unchanged.
    /// </summary>
    internal ComOptions Duplicate()
    {
        return (ComOptions)MemberwiseClone();
    }
}
