/*
 * Holds the formatting of one list level and turns it into property entries and document output.
 * LoadLevelFormat fills indents, suffix, style name, paragraph name, alignment and two nested
 * property sets from a PropertyTable and the DocumentSession. The remaining fields are set only
 * through their setters. BuildEntries and BuildLinkEntries pair decoded names with field values.
 * ApplyDocument writes alignment, frame and tabs, in that order, to an RtfContainer, so
 * LoadLevelFormat must run, or the setters be called, before it has anything to write.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;

internal sealed class ListLevelProperties : IResources
{
    /// <summary>
    /// Starts as NullValue and keeps that value when LoadLevelFormat sees a suffix code other than
    /// 0, 1 or 2.
    /// </summary>
    private WlistLevelSuffixValues suffix = WlistLevelSuffixValues.NullValue;

    private CounterValue2 startIndent;

    private CounterValue2 hangingIndent;

    private CounterValue2 tabStops;

    private NamedStringValue2 shading;

    private BoolFlagValue bullet;

    private MetadataDescriptor paragraph;

    private CounterValue2 runFormat;

    private PipelineEntryProvider border;

    private JustificationProperty alignment;

    /// <summary>
    /// Holds a ParagraphProperties2 that LoadLevelFormat loads from the table's character
    /// properties.
    /// </summary>
    private ParagraphProperties2 frame;

    /// <summary>
    /// Holds a RunProperties2 that LoadLevelFormat builds from the table's paragraph properties via
    /// ApplySprms.
    /// </summary>
    private RunProperties2 tabs;

    private CounterValue2 level;

    private UintValue font;

    private BoolFlagValue marker;

    public CounterValue2 GetLevel()
    {
        return this.level;
    }

    public void SetLevel(CounterValue2 value)
    {
        this.level = value;
    }

    public UintValue GetFont()
    {
        return this.font;
    }

    public void SetFont(UintValue value)
    {
        this.font = value;
    }

    public BoolFlagValue GetMarker()
    {
        return this.marker;
    }

    public void SetMarker(BoolFlagValue value)
    {
        this.marker = value;
    }

    public CounterValue2 GetStartIndent()
    {
        return this.startIndent;
    }

    public void SetStartIndent(CounterValue2 value)
    {
        this.startIndent = value;
    }

    public CounterValue2 GetHangingIndent()
    {
        return this.hangingIndent;
    }

    public void SetHangingIndent(CounterValue2 value)
    {
        this.hangingIndent = value;
    }

    public CounterValue2 GetTabStops()
    {
        return this.tabStops;
    }

    public void SetTabStops(CounterValue2 value)
    {
        this.tabStops = value;
    }

    public NamedStringValue2 GetShading()
    {
        return this.shading;
    }

    public void SetShading(NamedStringValue2 value)
    {
        this.shading = value;
    }

    public BoolFlagValue GetBullet()
    {
        return this.bullet;
    }

    public void SetBullet(BoolFlagValue value)
    {
        this.bullet = value;
    }

    public WlistLevelSuffixValues GetSuffix()
    {
        return this.suffix;
    }

    public void SetSuffix(WlistLevelSuffixValues value)
    {
        this.suffix = value;
    }

    public MetadataDescriptor GetParagraph()
    {
        return this.paragraph;
    }

    public void SetParagraph(MetadataDescriptor value)
    {
        this.paragraph = value;
    }

    public CounterValue2 GetRunFormat()
    {
        return this.runFormat;
    }

    public void SetRunFormat(CounterValue2 value)
    {
        this.runFormat = value;
    }

    public PipelineEntryProvider GetBorder()
    {
        return this.border;
    }

    public void SetBorder(PipelineEntryProvider value)
    {
        this.border = value;
    }

    public JustificationProperty GetAlignment()
    {
        return this.alignment;
    }

    public void SetAlignment(JustificationProperty value)
    {
        this.alignment = value;
    }

    public ParagraphProperties2 GetFrame()
    {
        return this.frame;
    }

    public void SetFrame(ParagraphProperties2 value)
    {
        this.frame = value;
    }

    public RunProperties2 GetTabs()
    {
        return this.tabs;
    }

    public void SetTabs(RunProperties2 value)
    {
        this.tabs = value;
    }

    /// <summary>
    /// Replaces each code point from U+0000 through U+0008 with its own decoded string. The
    /// replacements run in sequence from U+0000 upward, each over the text produced by the previous
    /// one. A null text throws at the first Replace.
    /// </summary>
    private static string ReplaceSymbolChars(string text)
    {
        string rtText = text.Replace("\x0000", StringDecoder2.GetString(1580718818)).Replace("\x0001", StringDecoder2.GetString(1580718837)).Replace("\x0002", StringDecoder2.GetString(1580718732)).Replace("\x0003", StringDecoder2.GetString(1580718727)).Replace("\x0004", StringDecoder2.GetString(1580718750)).Replace("\x0005", StringDecoder2.GetString(1580718737)).Replace("\x0006", StringDecoder2.GetString(1580718760)).Replace("\x0007", StringDecoder2.GetString(1580718755)).Replace("\x0008", StringDecoder2.GetString(1580718778));
        return rtText;
    }

    internal void LoadLevelFormat(DocumentSession session, PropertyTable content, int currentList, short absoluteLevel)
    {
        // The level field stores the list number passed in, not absoluteLevel.
        this.SetLevel(new CounterValue2(currentList));
        this.SetStartIndent(new CounterValue2(content.GetHeader().bawv()));
        // The header value is cast to int before it is wrapped.
        this.SetHangingIndent(new CounterValue2(((int)content.GetHeader().bawx())));
        // Codes 0, 1 and 2 map to tab, space and nothing; any other code leaves the current suffix
        // unchanged.
        switch (content.GetHeader().baxb())
        {
            case 0:
                this.SetSuffix(WlistLevelSuffixValues.Tab);
                break;
            case 1:
                this.SetSuffix(WlistLevelSuffixValues.Space);
                break;
            case 2:
                this.SetSuffix(WlistLevelSuffixValues.Nothing);
                break;
            default:
                break;
        }

        // 4095 means no style for this level, so shading stays null. Any other value indexes the
        // session header's array, and a value beyond its length throws IndexOutOfRangeException.
        if ((absoluteLevel != 4095))
            this.shading = new NamedStringValue2(StyleDefinition.ReadCleanName(session.GetHeaderPart().cagi()[((int)(absoluteLevel))]));
        this.paragraph = new MetadataDescriptor();
        // The paragraph name is the style sheet bytes decoded as UTF-16 little-endian, with
        // control characters U+0000 to U+0008 swapped out by ReplaceSymbolChars.
        this.GetParagraph().SetName(ReplaceSymbolChars(Encoding.Unicode.GetString(content.GetStyleSheet().fjhy())));
        this.SetAlignment(new JustificationProperty());
        // A JustificationProperty is always created here. Codes 0, 1 and 2 set left, center and
        // right; any other code leaves its justification at whatever the new object holds.
        switch (content.GetHeader().bawz())
        {
            case 0:
                this.GetAlignment().SetJustification(JustificationProperty.WjcValue.Left);
                break;
            case 1:
                this.GetAlignment().SetJustification(JustificationProperty.WjcValue.Center);
                break;
            case 2:
                this.GetAlignment().SetJustification(JustificationProperty.WjcValue.Right);
                break;
            default:
                break;
        }

        this.SetFrame(new ParagraphProperties2());
        // Loaded with offset 0, two null arguments and -1 as the final argument.
        this.GetFrame().LoadProperties(session, content.GetCharacterProperties(), 0, null, null, -1);
        this.SetTabs(new RunProperties2());
        this.GetTabs().ApplySprms(session, content.GetParagraphProperties(), false, 0);
    }

    /// <summary>
    /// Returns three entries, level, font and marker, in that order; any of the values may be null.
    /// </summary>
    public ItemDescriptor2[] BuildEntries()
    {
        List<ItemDescriptor2> propValues = new List<ItemDescriptor2>();
        propValues.Add(new ItemDescriptor2(StringDecoder2.GetString(1580719097), this.level));
        propValues.Add(new ItemDescriptor2(StringDecoder2.GetString(1580672333), this.font));
        propValues.Add(new ItemDescriptor2(StringDecoder2.GetString(1580672326), this.marker));
        return propValues.ToArray();
    }

    /// <summary>
    /// Returns thirteen entries in field order. Level appears here as well as in BuildEntries,
    /// under the same decoded name. The suffix is passed as the text from GetDescriptionText rather
    /// than as the enum value.
    /// </summary>
    public ItemDescriptor4[] BuildLinkEntries()
    {
        List<ItemDescriptor4> propValues = new List<ItemDescriptor4>();
        propValues.Add(new ItemDescriptor4(StringDecoder2.GetString(1580718625), this.startIndent));
        propValues.Add(new ItemDescriptor4(StringDecoder2.GetString(1580672342), this.hangingIndent));
        propValues.Add(new ItemDescriptor4(StringDecoder2.GetString(1580672360), this.tabStops));
        propValues.Add(new ItemDescriptor4(StringDecoder2.GetString(1580672379), this.shading));
        propValues.Add(new ItemDescriptor4(StringDecoder2.GetString(1580672270), this.bullet));
        propValues.Add(new ItemDescriptor4(StringDecoder2.GetString(1580672258), ItemDescriptor2.GetDescriptionText<WlistLevelSuffixValues>(this.suffix)));
        propValues.Add(new ItemDescriptor4(StringDecoder2.GetString(1580672279), this.paragraph));
        propValues.Add(new ItemDescriptor4(StringDecoder2.GetString(1580672293), this.runFormat));
        propValues.Add(new ItemDescriptor4(StringDecoder2.GetString(1580718956), this.border));
        propValues.Add(new ItemDescriptor4(StringDecoder2.GetString(1580672304), this.alignment));
        propValues.Add(new ItemDescriptor4(StringDecoder2.GetString(1580672459), this.frame));
        propValues.Add(new ItemDescriptor4(StringDecoder2.GetString(1580672477), this.tabs));
        propValues.Add(new ItemDescriptor4(StringDecoder2.GetString(1580719097), this.level));
        return propValues.ToArray();
    }

    /// <summary>
    /// Each of the three parts is written only when non-null, so a freshly constructed instance
    /// writes nothing.
    /// </summary>
    internal void ApplyDocument(RtfContainer stream, StyleCatalog2 catalog)
    {
        if ((this.alignment != null))
        {
            this.alignment.WriteJustification(stream);
        }

        if ((this.frame != null))
        {
            this.frame.WriteProperties(stream, catalog);
        }

        if ((this.tabs != null))
        {
            this.tabs.WriteRunAttributes(stream, catalog);
        }
    }

    /// <summary>
    /// NullValue is the suffix field's initial value and marks a suffix that LoadLevelFormat did
    /// not set.
    /// </summary>
    internal enum WlistLevelSuffixValues
    {
        [Description("tab")]
        Tab,

        [Description("space")]
        Space,

        [Description("nothing")]
        Nothing,

        [Description("null value")]
        NullValue,
    }
}
