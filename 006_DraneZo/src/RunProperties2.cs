/*
 * Collects character-run formatting from a list of sprm entries into typed fields, then writes
 * those fields out as text attributes or as named descriptor entries. ApplySprms is the entry
 * point. It offers each entry to the font and language holders first, then switches on the sprm
 * operation to fill a field. Toggle operations go through ResolveFlag, which handles operands
 * other than 0 and 1 by building a chain of sprm lists from the session's header part and folding
 * the matching operands along that chain. WriteRunAttributes reads the fields back through the
 * getters and adds a container item for each field that is set, while BuildLinkEntries lists the
 * fields by name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

/// <summary>
/// Serves IResources through BuildEntries and BuildLinkEntries. A null formatting field means no
/// sprm has set it.
/// </summary>
internal sealed class RunProperties2 : IResources
{
    private NamedStringValue2 characterStyle;
    private FontRunProperties revisionMark;
    private BoolFlagValue bold;
    private BoolFlagValue boldBi;
    private BoolFlagValue italic;
    private BoolFlagValue italicBi;
    private BoolFlagValue caps;
    private BoolFlagValue smallCaps;
    private BoolFlagValue strike;
    private BoolFlagValue doubleStrike;
    private BoolFlagValue outline;
    private BoolFlagValue shadow;
    private BoolFlagValue emboss;
    private BoolFlagValue imprint;
    private BoolFlagValue noProof;
    private BoolFlagValue usePgsuSettings;
    private BoolFlagValue vanish;
    private BoolFlagValue webHidden;
    private Color2 color;
    private ResourceInfoProvider characterSpacing;
    private CounterValue2 characterScale;
    private UintValueHolder kerning;
    private NumericValue2 textPosition;
    private UintValueHolder fontSize;
    private UintValueHolder fontSizeBi;
    private ColorHighlight highlight;
    private UnderlineFormat underline;
    private BorderProperties border;
    private PatternFill shading;
    private ResourceProvider4 extraResource;
    private VerticalAlignValue verticalAlign;
    private BoolFlagValue biDi;
    private BoolFlagValue complexScripts;
    private BoolFlagValue reservedFlag;
    private ScoreValue score;
    private LanguageProperties languageTag;
    private CombinatorSettings combinatorSettings;
    private BoolFlagValue specVanish;
    private NamedStringValue2 fontName;
    private CounterValue2 labeledCounter1;
    private CounterValue2 labeledCounter2;
    /// <summary>
    /// Starts as NullValue, so a run without an sprmCSfxText entry reports that member's
    /// description in BuildLinkEntries.
    /// </summary>
    private WtextEffectValues textEffect = WtextEffectValues.NullValue;
    /// <summary>
    /// 65535 (ushort.MaxValue) means no sprmCIstd entry has been applied yet; ResolveFlag then
    /// falls back to its defaultStyleIndex argument.
    /// </summary>
    private ushort styleIndex = 65535;
    /// <summary>
    /// Built lazily by a toggle entry that needs inheritance, then reused by later toggles that
    /// resolve from the same style index.
    /// </summary>
    private List<List<SprmEntry>> styleChain;
    /// <summary>
    /// The style index the current styleChain was built from. -1 means no chain has been built yet;
    /// because ResolveFlag compares it with a ushort, it cannot match before the first build.
    /// </summary>
    private int styleChainIndex = -1;

    public RunProperties2()
    {
    }

    public BoolFlagValue GetBold()
    {
        return bold;
    }

    public void SetBold(BoolFlagValue value)
    {
        bold = value;
    }

    public BoolFlagValue GetItalic()
    {
        return italic;
    }

    public void SetItalic(BoolFlagValue value)
    {
        italic = value;
    }

    public BoolFlagValue GetCaps()
    {
        return caps;
    }

    public void SetCaps(BoolFlagValue value)
    {
        caps = value;
    }

    public BoolFlagValue GetSmallCaps()
    {
        return smallCaps;
    }

    public void SetSmallCaps(BoolFlagValue value)
    {
        smallCaps = value;
    }

    public BoolFlagValue GetStrike()
    {
        return strike;
    }

    public void SetStrike(BoolFlagValue value)
    {
        strike = value;
    }

    public BoolFlagValue GetDoubleStrike()
    {
        return doubleStrike;
    }

    public void SetDoubleStrike(BoolFlagValue value)
    {
        doubleStrike = value;
    }

    public Color2 GetColor()
    {
        return color;
    }

    public void SetColor(Color2 value)
    {
        color = value;
    }

    public ResourceInfoProvider GetCharacterSpacing()
    {
        return characterSpacing;
    }

    public void SetCharacterSpacing(ResourceInfoProvider value)
    {
        characterSpacing = value;
    }

    public NumericValue2 GetTextPosition()
    {
        return textPosition;
    }

    public void SetTextPosition(NumericValue2 value)
    {
        textPosition = value;
    }

    public UintValueHolder GetFontSize()
    {
        return fontSize;
    }

    public void SetFontSize(UintValueHolder value)
    {
        fontSize = value;
    }

    public ColorHighlight GetHighlight()
    {
        return highlight;
    }

    public void SetHighlight(ColorHighlight value)
    {
        highlight = value;
    }

    public UnderlineFormat GetUnderline()
    {
        return underline;
    }

    public void SetUnderline(UnderlineFormat value)
    {
        underline = value;
    }

    public PatternFill GetShading()
    {
        return shading;
    }

    public void SetShading(PatternFill value)
    {
        shading = value;
    }

    public VerticalAlignValue GetVerticalAlign()
    {
        return verticalAlign;
    }

    public void SetVerticalAlign(VerticalAlignValue value)
    {
        verticalAlign = value;
    }

    public NamedStringValue2 GetFontName()
    {
        return fontName;
    }

    public void SetFontName(NamedStringValue2 value)
    {
        fontName = value;
    }

    public LanguageProperties GetLanguageTag()
    {
        return languageTag;
    }

    public void SetLanguageTag(LanguageProperties value)
    {
        languageTag = value;
    }

    public NamedStringValue2 GetCharacterStyle()
    {
        return characterStyle;
    }

    public void SetCharacterStyle(NamedStringValue2 value)
    {
        characterStyle = value;
    }

    public FontRunProperties GetRevisionMark()
    {
        return revisionMark;
    }

    public void SetRevisionMark(FontRunProperties value)
    {
        revisionMark = value;
    }

    /// <summary>
    /// Walks the header part's items from startIndex upward, one position at a time, and takes the
    /// sprm list of each Paragraph, Character or Table item in that order. The walk ends at the
    /// first List item, after the last item, or on any exception, and whatever was collected by
    /// then is returned. Items of any other kind add nothing but do not stop the walk. A start
    /// index of 4095 returns null, which ResolveFromStyleChain treats as nothing to inherit.
    /// </summary>
    private static List<List<SprmEntry>> BuildStyleChain(RecordTable3 table, int startIndex)
    {
        if (startIndex == 4095)
        {
            return null;
        }
        List<List<SprmEntry>> list = new List<List<SprmEntry>>();
        int index = startIndex;
        while (true)
        {
            try
            {
                // The selector's kind decides which payload type is cast to. If kind and payload
                // disagree, the cast throws and the catch ends the walk.
                PayloadSelector current = table.GetItems()[index].fzgh().cqgm();
                bool stop = false;
                switch (current.GetKind())
                {
                    case nlu.Paragraph:
                        list.Add(((SpanRun)current.GetPayload()).exxh().crgh().gggm());
                        break;
                    case nlu.Character:
                        list.Add(((SaveState)current.GetPayload()).GetState().crgh().gggm());
                        break;
                    case nlu.Table:
                        list.Add(((SerializableRecord2)current.GetPayload()).GetTertiaryData().crgh().gggm());
                        break;
                    case nlu.List:
                        stop = true;
                        break;
                }

                if (stop)
                    break;
                // The pre-increment moves to the next item and stops once it would pass the end.
                // For example, with 5 items and startIndex 3, only items 3 and 4 are visited.
                if (table.GetItems().Count <= ++index)
                    break;
            }
            catch (Exception)
            {
                break;
            }
        }
        return list;
    }

    /// <summary>
    /// In each list of the chain, only the first entry with the same operation code counts. Its
    /// first operand byte is folded into the running result through CombineFlag, starting from
    /// false. Example: if the first list has the entry with operand 1 and the second has it with
    /// 129, the result goes to true, then to !true, so false. Lists without the operation leave the
    /// result unchanged, and a null chain returns false.
    /// </summary>
    private bool ResolveFromStyleChain(SprmEntry entry)
    {
        bool result = false;
        if (styleChain != null)
        {
            foreach (List<SprmEntry> item in styleChain)
            {
                foreach (SprmEntry item2 in item)
                {
                    if (item2.GetSprm().ewso() == entry.GetSprm().ewso())
                    {
                        result = CombineFlag(result, item2.ToBytes()[0]);
                        break;
                    }
                }
            }
        }
        return result;
    }

    /// <summary>
    /// Operand 1 sets the flag, 128 keeps the value built so far, 129 inverts it, and any other
    /// byte, including 0, clears it.
    /// </summary>
    private static bool CombineFlag(bool current, byte operand)
    {
        switch (operand)
        {
            case 1:
                return true;
            case 128:
                return current;
            case 129:
                return !current;
            default:
                return false;
        }
    }

    /// <summary>
    /// Operands 0 and 1 are absolute and need no style lookup. For any other operand the style
    /// index is chosen in this order: the one set by an earlier sprmCIstd, then defaultStyleIndex,
    /// then 0 if both are 65535. When useBaseStyle is true, that index is replaced by the value
    /// read from the header part item at that index before the chain is built. The inherited value
    /// is returned as is for 128 and inverted for anything else; for example, 129 with an inherited
    /// true yields false.
    /// </summary>
    protected BoolFlagValue ResolveFlag(DocumentSession session, SprmEntry entry, bool useBaseStyle, ushort defaultStyleIndex)
    {
        byte b = entry.ToBytes()[0];
        if (b == 0)
        {
            return new BoolFlagValue(false);
        }
        if (b == 1)
        {
            return new BoolFlagValue(true);
        }
        ushort index = 0;
        if (styleIndex != ushort.MaxValue)
        {
            index = styleIndex;
        }
        else if (defaultStyleIndex != ushort.MaxValue)
        {
            index = defaultStyleIndex;
        }
        if (useBaseStyle)
        {
            index = session.GetHeaderPart().GetItems()[index].fzgh().cqgi().csit().beoj();
        }
        // The chain is rebuilt whenever the computed index differs from the one it was built for.
        if (styleChain == null || styleChainIndex != index)
        {
            styleChain = BuildStyleChain(session.GetHeaderPart(), index);
            styleChainIndex = index;
        }
        bool inherited = ResolveFromStyleChain(entry);
        return new BoolFlagValue(b == 128 ? inherited : !inherited);
    }

    /// <summary>
    /// revisionMark and languageTag are recreated on every call, and each entry is offered to them
    /// first; an entry that either one accepts never reaches the switch. Every other field keeps
    /// its value from earlier calls unless an entry in this list overwrites it. After the loop, a
    /// holder left with no named entries is set back to null, so WriteRunAttributes and
    /// BuildLinkEntries see it as unset.
    /// </summary>
    internal void ApplySprms(DocumentSession session, List<SprmEntry> sprms, bool useBaseStyle, ushort defaultStyleIndex)
    {
        SprmEntry entry = null;
        revisionMark = new FontRunProperties();
        languageTag = new LanguageProperties();
        foreach (SprmEntry item in sprms)
        {
            // A toggle that needs inheritance depends on styleIndex, so an sprmCIstd entry affects
            // only toggles that follow it in the list.
            entry = item;
            if (revisionMark.TryApplyFontSprm(session, entry))
            {
                continue;
            }
            if (languageTag.ApplySprm(entry))
            {
                continue;
            }
            // Operation codes with no case here are ignored and change no field.
            switch ((SprmOperation)entry.GetSprm().ewso())
            {
                case SprmOperation.sprmCFBold:
                    bold = ResolveFlag(session, entry, useBaseStyle, defaultStyleIndex);
                    break;
                case SprmOperation.sprmCFItalic:
                    italic = ResolveFlag(session, entry, useBaseStyle, defaultStyleIndex);
                    break;
                case SprmOperation.sprmCFCaps:
                    caps = ResolveFlag(session, entry, useBaseStyle, defaultStyleIndex);
                    break;
                case SprmOperation.sprmCFSmallCaps:
                    smallCaps = ResolveFlag(session, entry, useBaseStyle, defaultStyleIndex);
                    break;
                case SprmOperation.sprmCFStrike:
                    strike = ResolveFlag(session, entry, useBaseStyle, defaultStyleIndex);
                    break;
                case SprmOperation.sprmCFShadow:
                    shadow = ResolveFlag(session, entry, useBaseStyle, defaultStyleIndex);
                    break;
                case SprmOperation.sprmCFVanish:
                    vanish = ResolveFlag(session, entry, useBaseStyle, defaultStyleIndex);
                    break;
                case SprmOperation.sprmCFWebHidden:
                    webHidden = ResolveFlag(session, entry, useBaseStyle, defaultStyleIndex);
                    break;
                case SprmOperation.sprmCFSpecVanish:
                    specVanish = ResolveFlag(session, entry, useBaseStyle, defaultStyleIndex);
                    break;
                case SprmOperation.sprmCFOutline:
                    outline = ResolveFlag(session, entry, useBaseStyle, defaultStyleIndex);
                    break;
                case SprmOperation.sprmCFBoldBi:
                    boldBi = ResolveFlag(session, entry, useBaseStyle, defaultStyleIndex);
                    break;
                case SprmOperation.sprmCFItalicBi:
                    italicBi = ResolveFlag(session, entry, useBaseStyle, defaultStyleIndex);
                    break;
                case SprmOperation.sprmCFEmboss:
                    emboss = ResolveFlag(session, entry, useBaseStyle, defaultStyleIndex);
                    break;
                case SprmOperation.sprmCFImprint:
                    imprint = ResolveFlag(session, entry, useBaseStyle, defaultStyleIndex);
                    break;
                case SprmOperation.sprmCFBiDi:
                    biDi = ResolveFlag(session, entry, useBaseStyle, defaultStyleIndex);
                    break;
                case SprmOperation.sprmCFUsePgsuSettings:
                    usePgsuSettings = ResolveFlag(session, entry, useBaseStyle, defaultStyleIndex);
                    break;
                case SprmOperation.sprmCFNoProof:
                    noProof = ResolveFlag(session, entry, useBaseStyle, defaultStyleIndex);
                    break;
                case SprmOperation.sprmCFComplexScripts:
                    complexScripts = ResolveFlag(session, entry, useBaseStyle, defaultStyleIndex);
                    break;
                case SprmOperation.sprmCKul:
                    underline = new UnderlineFormat(entry.ToBytes()[0]);
                    break;
                case SprmOperation.sprmCSfxText:
                    // Bytes 0 to 6 are mapped one by one because the enum's declaration order
                    // differs from the operand values. For example, operand 0 is None, which is
                    // the seventh member, so a plain cast of 0 would give Blink_background. Any
                    // other byte leaves the previous effect in place.
                    switch (entry.ToBytes()[0])
                    {
                        case 0:
                            textEffect = WtextEffectValues.None;
                            break;
                        case 1:
                            textEffect = WtextEffectValues.Lights;
                            break;
                        case 2:
                            textEffect = WtextEffectValues.Blink_background;
                            break;
                        case 3:
                            textEffect = WtextEffectValues.Sparkle;
                            break;
                        case 4:
                            textEffect = WtextEffectValues.Ants_black;
                            break;
                        case 5:
                            textEffect = WtextEffectValues.Ants_red;
                            break;
                        case 6:
                            textEffect = WtextEffectValues.Shimmer;
                            break;
                    }
                    break;
                case SprmOperation.sprmCIss:
                    // Only 0, 1 and 2 are mapped; any other byte keeps the previous vertical
                    // alignment.
                    switch (entry.ToBytes()[0])
                    {
                        case 0:
                            verticalAlign = new VerticalAlignValue(VerticalAlignValue.WverticalAlignRunType.Baseline);
                            break;
                        case 1:
                            verticalAlign = new VerticalAlignValue(VerticalAlignValue.WverticalAlignRunType.Superscript);
                            break;
                        case 2:
                            verticalAlign = new VerticalAlignValue(VerticalAlignValue.WverticalAlignRunType.Subscript);
                            break;
                    }
                    break;
                // The plain and Bi index operations write the same color field, so whichever comes
                // later in the list wins. sprmCCv also writes this field.
                case SprmOperation.sprmCIco:
                case SprmOperation.sprmCIcoBi:
                    color = new Color2(entry.ToBytes()[0]);
                    break;
                case SprmOperation.sprmCCv:
                    // This form reads operand bytes 0, 1 and 2, so its operand needs at least
                    // three bytes.
                    color = new Color2(entry.ToBytes()[0], entry.ToBytes()[1], entry.ToBytes()[2]);
                    break;
                case SprmOperation.sprmCDxaSpace:
                    // BitConverter reads the first two operand bytes as a signed 16-bit value.
                    characterSpacing = new ResourceInfoProvider(BitConverter.ToInt16(entry.ToBytes(), 0));
                    break;
                case SprmOperation.sprmCHpsKern:
                    // The value is read as signed 16-bit and then cast to uint. For example, bytes
                    // 0x18 0x00 give 24.
                    kerning = new UintValueHolder((uint)BitConverter.ToInt16(entry.ToBytes(), 0));
                    break;
                case SprmOperation.sprmCHpsBi:
                    fontSizeBi = new UintValueHolder(BitConverter.ToUInt16(entry.ToBytes(), 0));
                    break;
                case SprmOperation.sprmCCharScale:
                    characterScale = new CounterValue2(BitConverter.ToUInt16(entry.ToBytes(), 0));
                    break;
                case SprmOperation.sprmCFDStrike:
                    doubleStrike = ResolveFlag(session, entry, useBaseStyle, defaultStyleIndex);
                    break;
                case SprmOperation.sprmCHps:
                    // The value is stored as read; WriteRunAttributes halves it on output, so 24
                    // is written as 12.
                    fontSize = new UintValueHolder(BitConverter.ToUInt16(entry.ToBytes(), 0));
                    break;
                case SprmOperation.sprmCIstd:
                    // The same two bytes are read unsigned for styleIndex and signed to index the
                    // header part item whose cleaned name becomes characterStyle. Toggles later in
                    // this list, and in later calls, resolve from this styleIndex.
                    styleIndex = BitConverter.ToUInt16(entry.ToBytes(), 0);
                    characterStyle = new NamedStringValue2(StyleDefinition.ReadCleanName(session.GetHeaderPart().GetItems()[BitConverter.ToInt16(entry.ToBytes(), 0)]));
                    break;
                case SprmOperation.sprmCBrc80:
                case SprmOperation.sprmCBrc:
                    border = new BorderProperties(entry);
                    break;
                case SprmOperation.sprmCShd80:
                case SprmOperation.sprmCShd:
                    shading = new PatternFill(entry);
                    break;
                case SprmOperation.sprmCHighlight:
                    // Bytes 1 to 16 map to named highlight colors; 0 and anything above 16 leave
                    // highlight unchanged.
                    switch (entry.ToBytes()[0])
                    {
                        case 1:
                            highlight = new ColorHighlight(ColorHighlight.WhighlightColorValues.Black);
                            break;
                        case 2:
                            highlight = new ColorHighlight(ColorHighlight.WhighlightColorValues.Blue);
                            break;
                        case 3:
                            highlight = new ColorHighlight(ColorHighlight.WhighlightColorValues.Cyan);
                            break;
                        case 4:
                            highlight = new ColorHighlight(ColorHighlight.WhighlightColorValues.Green);
                            break;
                        case 5:
                            highlight = new ColorHighlight(ColorHighlight.WhighlightColorValues.Magenta);
                            break;
                        case 6:
                            highlight = new ColorHighlight(ColorHighlight.WhighlightColorValues.Red);
                            break;
                        case 7:
                            highlight = new ColorHighlight(ColorHighlight.WhighlightColorValues.Yellow);
                            break;
                        case 8:
                            highlight = new ColorHighlight(ColorHighlight.WhighlightColorValues.White);
                            break;
                        case 9:
                            highlight = new ColorHighlight(ColorHighlight.WhighlightColorValues.Dark_blue);
                            break;
                        case 10:
                            highlight = new ColorHighlight(ColorHighlight.WhighlightColorValues.Dark_cyan);
                            break;
                        case 11:
                            highlight = new ColorHighlight(ColorHighlight.WhighlightColorValues.Dark_green);
                            break;
                        case 12:
                            highlight = new ColorHighlight(ColorHighlight.WhighlightColorValues.Dark_magenta);
                            break;
                        case 13:
                            highlight = new ColorHighlight(ColorHighlight.WhighlightColorValues.Dark_red);
                            break;
                        case 14:
                            highlight = new ColorHighlight(ColorHighlight.WhighlightColorValues.Dark_yellow);
                            break;
                        case 15:
                            highlight = new ColorHighlight(ColorHighlight.WhighlightColorValues.Dark_gray);
                            break;
                        case 16:
                            highlight = new ColorHighlight(ColorHighlight.WhighlightColorValues.Light_gray);
                            break;
                    }
                    break;
            }
        }
        // A count of zero means neither holder accepted any entry during this call.
        if (ItemDescriptor4.CountNamedEntries(revisionMark) == 0)
        {
            revisionMark = null;
        }
        if (ItemDescriptor4.CountNamedEntries(languageTag) == 0)
        {
            languageTag = null;
        }
    }

    /// <summary>
    /// Adds one name-value item to the container for each field that is set, in a fixed order, and
    /// skips null fields. Each toggle writes one of two value strings depending on IsEnabled. The
    /// revision mark, highlight, shading and vertical alignment write their own items into the
    /// container.
    /// </summary>
    internal void WriteRunAttributes(RtfContainer container, StyleCatalog2 catalog)
    {
        if (GetBold() != null)
        {
            container.AddItem(new TextDefaults(StringDecoder2.GetString(1580726202), GetBold().IsEnabled() ? StringDecoder2.GetString(1580697670) : StringDecoder2.GetString(1580671978)));
        }
        if (GetItalic() != null)
        {
            container.AddItem(new TextDefaults(StringDecoder2.GetString(1580726174), GetItalic().IsEnabled() ? StringDecoder2.GetString(1580697696) : StringDecoder2.GetString(1580671978)));
        }
        if (GetCaps() != null)
        {
            container.AddItem(new TextDefaults(StringDecoder2.GetString(1580671993), GetCaps().IsEnabled() ? StringDecoder2.GetString(1580671876) : StringDecoder2.GetString(1580699529)));
        }
        if (GetSmallCaps() != null)
        {
            container.AddItem(new TextDefaults(StringDecoder2.GetString(1580726185), GetSmallCaps().IsEnabled() ? StringDecoder2.GetString(1580671892) : StringDecoder2.GetString(1580671978)));
        }
        if (GetStrike() != null)
        {
            container.AddItem(new TextDefaults(StringDecoder2.GetString(1580724676), GetStrike().IsEnabled() ? StringDecoder2.GetString(1580697654) : StringDecoder2.GetString(1580699529)));
        }
        if (GetDoubleStrike() != null)
        {
            container.AddItem(new TextDefaults(StringDecoder2.GetString(1580724676), GetDoubleStrike().IsEnabled() ? StringDecoder2.GetString(1580697654) : StringDecoder2.GetString(1580699529)));
        }
        if (GetRevisionMark() != null)
        {
            GetRevisionMark().WriteFontName(container, catalog);
        }
        if (GetColor() != null)
        {
            // The value is a fixed prefix string followed by the color's own text.
            container.AddItem(new TextDefaults(StringDecoder2.GetString(1580696711), StringDecoder2.GetString(1580711850) + GetColor().__nb2dfcad3ec918b60dc5f01c8()));
        }
        if (GetCharacterSpacing() != null)
        {
            container.AddItem(new TextDefaults(StringDecoder2.GetString(1580724309), NumberText.FormatIntTagged(GetCharacterSpacing().doya())));
        }
        if (GetTextPosition() != null)
        {
            // Text position and font size are divided by 2 as floats, so a stored 24 is written as
            // 12 and a stored 5 as 2.5.
            container.AddItem(new TextDefaults(StringDecoder2.GetString(1580671911), NumberText.FormatFloat(GetTextPosition().Value() / 2f)));
        }
        if (GetFontSize() != null)
        {
            container.AddItem(new TextDefaults(StringDecoder2.GetString(1580726158), NumberText.FormatFloatTagged(GetFontSize().GetValue() / 2f)));
        }
        if (GetHighlight() != null)
        {
            GetHighlight().WriteTo(container);
        }
        // An underline whose style is NullValue writes nothing. None writes one value, and every
        // other style writes the same other value, so the specific underline kind is not carried
        // into this output.
        if (GetUnderline() != null && GetUnderline().GetUnderlineStyle() != UnderlineFormat.WunderlineValues.NullValue)
        {
            if (GetUnderline().GetUnderlineStyle() != UnderlineFormat.WunderlineValues.None)
            {
                container.AddItem(new TextDefaults(StringDecoder2.GetString(1580724676), StringDecoder2.GetString(1580697638)));
            }
            else
            {
                container.AddItem(new TextDefaults(StringDecoder2.GetString(1580724676), StringDecoder2.GetString(1580699529)));
            }
        }
        if (GetShading() != null)
        {
            GetShading().WriteAttributes(container);
        }
        if (GetVerticalAlign() != null)
        {
            GetVerticalAlign().dplv(container);
        }
        if (GetLanguageTag() != null)
        {
            container.AddItem(new TextDefaults(StringDecoder2.GetString(1580671922), GetLanguageTag().GetAsciiLanguage()));
        }
        if (GetFontName() != null)
        {
            // The font name goes through the catalog's options before it is written, rather than
            // being written as stored.
            container.AddItem(new TextDefaults(StringDecoder2.GetString(1580726268), catalog.GetOptions().fxwx(GetFontName().GetValue())));
        }
    }

    /// <summary>
    /// Returns an empty array; this class reports everything through BuildLinkEntries.
    /// </summary>
    public ItemDescriptor2[] BuildEntries() => new ItemDescriptor2[0];

    /// <summary>
    /// Lists forty fields in a fixed order, each paired with a name string, then appends two
    /// labeled counter entries, for 42 entries in all. Null fields are still listed. The text
    /// effect entry carries the Description text of textEffect instead of an IResources value.
    /// </summary>
    public ItemDescriptor4[] BuildLinkEntries()
    {
        ItemDescriptor4[] entries = {
            new ItemDescriptor4(StringDecoder2.GetString(1580674388), (IResources)characterStyle),
            new ItemDescriptor4(StringDecoder2.GetString(1580674411), (IResources)revisionMark),
            new ItemDescriptor4(StringDecoder2.GetString(1580711592), (IResources)bold),
            new ItemDescriptor4(StringDecoder2.GetString(1580674430), (IResources)boldBi),
            new ItemDescriptor4(StringDecoder2.GetString(1580674416), (IResources)italic),
            new ItemDescriptor4(StringDecoder2.GetString(1580674312), (IResources)italicBi),
            new ItemDescriptor4(StringDecoder2.GetString(1580674306), (IResources)caps),
            new ItemDescriptor4(StringDecoder2.GetString(1580674327), (IResources)smallCaps),
            new ItemDescriptor4(StringDecoder2.GetString(1580674343), (IResources)strike),
            new ItemDescriptor4(StringDecoder2.GetString(1580674362), (IResources)doubleStrike),
            new ItemDescriptor4(StringDecoder2.GetString(1580674504), (IResources)outline),
            new ItemDescriptor4(StringDecoder2.GetString(1580719187), (IResources)shadow),
            new ItemDescriptor4(StringDecoder2.GetString(1580674526), (IResources)emboss),
            new ItemDescriptor4(StringDecoder2.GetString(1580674541), (IResources)imprint),
            new ItemDescriptor4(StringDecoder2.GetString(1580674531), (IResources)noProof),
            new ItemDescriptor4(StringDecoder2.GetString(1580672518), (IResources)usePgsuSettings),
            new ItemDescriptor4(StringDecoder2.GetString(1580674545), (IResources)vanish),
            new ItemDescriptor4(StringDecoder2.GetString(1580674436), (IResources)webHidden),
            new ItemDescriptor4(StringDecoder2.GetString(1580696711), (IResources)color),
            new ItemDescriptor4(StringDecoder2.GetString(1580672529), (IResources)characterSpacing),
            new ItemDescriptor4(StringDecoder2.GetString(1580719115), (IResources)characterScale),
            new ItemDescriptor4(StringDecoder2.GetString(1580674452), (IResources)kerning),
            new ItemDescriptor4(StringDecoder2.GetString(1580724516), (IResources)textPosition),
            new ItemDescriptor4(StringDecoder2.GetString(1580719172), (IResources)fontSize),
            new ItemDescriptor4(StringDecoder2.GetString(1580674473), (IResources)fontSizeBi),
            new ItemDescriptor4(StringDecoder2.GetString(1580674466), (IResources)highlight),
            new ItemDescriptor4(StringDecoder2.GetString(1580674482), (IResources)underline),
            new ItemDescriptor4(StringDecoder2.GetString(1580674122), ItemDescriptor2.GetDescriptionText<WtextEffectValues>(textEffect)),
            new ItemDescriptor4(StringDecoder2.GetString(1580674137), (IResources)border),
            new ItemDescriptor4(StringDecoder2.GetString(1580672978), (IResources)shading),
            new ItemDescriptor4(StringDecoder2.GetString(1580674131), (IResources)extraResource),
            new ItemDescriptor4(StringDecoder2.GetString(1580674145), (IResources)verticalAlign),
            new ItemDescriptor4(StringDecoder2.GetString(1580674161), (IResources)biDi),
            new ItemDescriptor4(StringDecoder2.GetString(1580719262), (IResources)complexScripts),
            new ItemDescriptor4(StringDecoder2.GetString(1580722358), (IResources)reservedFlag),
            new ItemDescriptor4(StringDecoder2.GetString(1580671622), (IResources)score),
            new ItemDescriptor4(StringDecoder2.GetString(1580674059), (IResources)languageTag),
            new ItemDescriptor4(StringDecoder2.GetString(1580674076), (IResources)combinatorSettings),
            new ItemDescriptor4(StringDecoder2.GetString(1580674094), (IResources)specVanish),
            new ItemDescriptor4(StringDecoder2.GetString(1580674105), (IResources)fontName)
        };

        // Each of the two counters gets a label through WriteLabel before it is appended after the
        // fixed forty entries.
        ItemDescriptor4 entry = new ItemDescriptor4(StringDecoder2.GetString(1580671842), (IResources)labeledCounter1);
        entry.WriteLabel(StringDecoder2.GetString(1580716327));
        // Array.Resize allocates an array one slot larger and copies the existing entries into it;
        // the new entry then fills the last slot.
        Array.Resize(ref entries, entries.Length + 1);
        entries[entries.Length - 1] = entry;

        entry = new ItemDescriptor4(StringDecoder2.GetString(1580719004), (IResources)labeledCounter2);
        entry.WriteLabel(StringDecoder2.GetString(1580718986));
        Array.Resize(ref entries, entries.Length + 1);
        entries[entries.Length - 1] = entry;

        return entries;
    }

    /// <summary>
    /// BuildLinkEntries reports these Description texts for textEffect. The declaration order does
    /// not follow the sprmCSfxText operand values, which is why ApplySprms maps each byte
    /// explicitly.
    /// </summary>
    internal enum WtextEffectValues
    {
        [Description("blink-background")]
        Blink_background,
        [Description("lights")]
        Lights,
        [Description("ants-black")]
        Ants_black,
        [Description("ants-red")]
        Ants_red,
        [Description("shimmer")]
        Shimmer,
        [Description("sparkle")]
        Sparkle,
        [Description("none")]
        None,
        [Description("null value")]
        NullValue
    }
}
