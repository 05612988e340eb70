/*
 * Collects one paragraph's formatting from a list of binary property records (sprms) and turns it
 * into output. ReadParagraphProperties must run first. It builds fresh group objects and offers
 * each record to them in turn, then decodes the remaining records itself into flags, shading, tabs
 * and a group value, and finally drops groups that came out empty. WriteProperties then emits
 * attributes for the subset of fields that are set, while GetRules lists every field by name, null
 * or not, and the getters expose single groups. TryGetTabStop searches the tab array that reading
 * produced.
 */
using System;
using System.Collections.Generic;
using System.Linq;

internal sealed class NumberingProperties : IStyleCatalog
{
    /// <summary>
    /// When true, GetRules leaves out the styleData entry. Only the constructor sets it.
    /// </summary>
    private bool omitStyleData;

    private TextValue styleData;

    /// <summary>
    /// Each BoolSetting stays null until its sprm is read. Null flags are skipped by
    /// WriteProperties and appear as null values in GetRules.
    /// </summary>
    private BoolSetting keepWithNext;

    private BoolSetting keepLines;

    private BoolSetting pageBreakBefore;

    private BorderSettings borderSettings;

    private BoolSetting widowControl;

    private ParagraphListProperties listProperties;

    private BoolSetting suppressLineNumbers;

    private ListSettings listSettings;

    private ShadingPattern shading;

    /// <summary>
    /// Null until a tab sprm is read. After that it holds the cleared positions first, each with
    /// Clear justification, followed by the added stops in operand order.
    /// </summary>
    private TabStopProperties[] tabStops;

    private BoolSetting suppressAutoHyphens;

    private BoolSetting kinsoku;

    private BoolSetting wordWrap;

    private BoolSetting overflowPunctuation;

    private BoolSetting topLinePunctuation;

    private BoolSetting autoSpaceDE;

    private BoolSetting autoSpaceDN;

    private BoolSetting bidi;

    private BoolSetting reservedFlag1;

    private BoolSetting reservedFlag2;

    private SpacingEnums spacing;

    private OutlineSettings outlineSettings;

    private BoolSetting contextualSpacing;

    private BoolSetting suppressOverlap;

    private JustificationProperty justification;

    private TextDirectionStyle textDirection;

    private TextAlignmentAttribute textAlignment;

    private ExtensionList extensions;

    private ExtensionList paragraphGroup;

    private CharacterProperties characterProperties;

    private SectionProperties sectionProperties;

    private ExtensionList changeExtensions;

    internal NumberingProperties(bool omitStyle)
    {
        omitStyleData = omitStyle;
    }

    public ParagraphListProperties GetLayoutGroup()
    {
        return listProperties;
    }

    public void SetLayoutGroup(ParagraphListProperties value)
    {
        listProperties = value;
    }

    public TabStopProperties[] GetTabStops()
    {
        return tabStops;
    }

    public void SetTabStops(TabStopProperties[] value)
    {
        tabStops = value;
    }

    public OutlineSettings GetOutlineSettings()
    {
        return outlineSettings;
    }

    public void SetOutlineSettings(OutlineSettings value)
    {
        outlineSettings = value;
    }

    public CharacterProperties GetStyleProperties()
    {
        return characterProperties;
    }

    public void SetStyleProperties(CharacterProperties value)
    {
        characterProperties = value;
    }

    public SectionProperties GetSectionProperties()
    {
        return sectionProperties;
    }

    public void SetSectionProperties(SectionProperties value)
    {
        sectionProperties = value;
    }

    public TextValue GetStyleData()
    {
        return styleData;
    }

    public void SetStyleData(TextValue value)
    {
        styleData = value;
    }

    public BorderSettings GetBorderSettings()
    {
        return borderSettings;
    }

    public SpacingEnums GetFrameProperties()
    {
        return spacing;
    }

    /// <summary>
    /// Each call replaces the group objects but not the flags, shading, tabs or paragraphGroup, so
    /// those keep values from an earlier call unless a new sprm overwrites them.
    /// characterProperties and sectionProperties are likewise replaced only when a character block
    /// or page record is passed.
    /// </summary>
    internal void ReadParagraphProperties(Document8 document, List<BlockItem> sprms, int styleIndex, LengthPrefixedBlock characterBlock, PageRecord pageRecord, int options)
    {
        borderSettings = new BorderSettings();
        listSettings = new ListSettings();
        outlineSettings = new OutlineSettings();
        spacing = new SpacingEnums();
        justification = new JustificationProperty();
        listProperties = new ParagraphListProperties();
        if (characterBlock != null)
        {
            characterProperties = new CharacterProperties();
            characterProperties.ApplySprms(document, characterBlock.GetItems(), false, (ushort)styleIndex);
        }
        styleData = new TextValue(ExportItem.fnar(document.eaqa().edlb()[styleIndex]));
        BlockItem g = default(BlockItem);
        foreach (BlockItem x in sprms)
        {
            g = x;
            // Order matters here: the first group reader that accepts the sprm claims it, so the
            // sprm reaches neither the later readers nor the switch below. Only unclaimed records
            // are decoded in this method.
            if (!outlineSettings.cwyq(g) && !spacing.ReadSprm(g) && !justification.TryReadAlignment(g) && !listSettings.buha(g) && !borderSettings.cyhx(g) && !listProperties.ReadProperty(g))
            {
                // Codes with no case are ignored. Both continue and break move on to the next
                // sprm, because break only leaves the switch.
                SprmCode code = (SprmCode)g.cidc().ezvn();
                switch (code)
                {
                    case SprmCode.sprmPFKeepFollow:
                        // Flag sprms read only the first operand byte, so an empty operand would
                        // throw IndexOutOfRangeException.
                        keepWithNext = new BoolSetting(g.cide()[0]);
                        continue;
                    case SprmCode.sprmPFKeep:
                        keepLines = new BoolSetting(g.cide()[0]);
                        continue;
                    case SprmCode.sprmPFPageBreakBefore:
                        pageBreakBefore = new BoolSetting(g.cide()[0]);
                        continue;
                    case SprmCode.sprmPFKinsoku:
                        kinsoku = new BoolSetting(g.cide()[0]);
                        continue;
                    case SprmCode.sprmPFOverflowPunct:
                        overflowPunctuation = new BoolSetting(g.cide()[0]);
                        continue;
                    case SprmCode.sprmPFNoAutoHyph:
                        suppressAutoHyphens = new BoolSetting(g.cide()[0]);
                        continue;
                    case SprmCode.sprmPFNoLineNumb:
                        suppressLineNumbers = new BoolSetting(g.cide()[0]);
                        continue;
                    case SprmCode.sprmPFTopLinePunct:
                        topLinePunctuation = new BoolSetting(g.cide()[0]);
                        continue;
                    case SprmCode.sprmPFWidowControl:
                        widowControl = new BoolSetting(g.cide()[0]);
                        continue;
                    case SprmCode.sprmPFWordWrap:
                        wordWrap = new BoolSetting(g.cide()[0]);
                        continue;
                    case SprmCode.sprmPFAutoSpaceDE:
                        autoSpaceDE = new BoolSetting(g.cide()[0]);
                        continue;
                    case SprmCode.sprmPFAutoSpaceDN:
                        autoSpaceDN = new BoolSetting(g.cide()[0]);
                        continue;
                    case SprmCode.sprmPFNoAllowOverlap:
                        suppressOverlap = new BoolSetting(g.cide()[0]);
                        continue;
                    case SprmCode.sprmPFBiDi:
                        bidi = new BoolSetting(g.cide()[0]);
                        continue;
                    case SprmCode.sprmPFContextualSpacing:
                        contextualSpacing = new BoolSetting(g.cide()[0]);
                        continue;
                    case SprmCode.sprmPIpgp:
                        // The group value is an Int32 taken from the first four operand bytes.
                        paragraphGroup = new ExtensionList(BitConverter.ToInt32(g.cide(), 0));
                        break;
                    case SprmCode.sprmPShd80:
                    case SprmCode.sprmPShd:
                        // Both shading variants go to ShadingPattern, which receives the whole
                        // record and decodes it itself.
                        shading = new ShadingPattern(g);
                        break;
                    case SprmCode.sprmPChgTabsPapx:
                    case SprmCode.sprmPChgTabs:
                        {
                            List<TabStopProperties> list = new List<TabStopProperties>();
                            // Starting at 1 skips the first operand byte. The next byte is the
                            // count of cleared tab positions.
                            int offset = 1;
                            byte deletedCount = g.cide()[offset++];
                            for (int i = 0; i < deletedCount; i++)
                            {
                                TabStopProperties item = new TabStopProperties();
                                item.SetJustification(TabStopProperties.WtabJCValue.Clear);
                                item.SetTarget(new ScaledValue(BitConverter.ToInt16(g.cide(), offset)));
                                list.Add(item);
                                // Each cleared position is a 16-bit value, 2 bytes after the last.
                                offset += 2;
                            }
                            // For code 50709 another 16-bit value per cleared tab follows the
                            // positions and is passed over.
                            if (g.cidc().ezvn() == 50709)
                            {
                                offset += deletedCount * 2;
                            }
                            // Added stops are laid out as all their 16-bit positions first, then
                            // one type byte per stop. Example for a code other than 50709: one
                            // cleared tab puts its position at bytes 2–3 and the add count at byte
                            // 4. With two added stops, the positions sit at bytes 5–6 and 7–8, and
                            // the type bytes at 9 and 10.
                            byte addedCount = g.cide()[offset++];
                            for (int j = 0; j < addedCount; j++)
                            {
                                byte tabType = g.cide()[offset + addedCount * 2 + j];
                                // The low three bits of the type byte become the first constructor
                                // argument and the bits above them become the second. For a type
                                // byte of 10 that gives 2 and 1.
                                byte radix = Convert.ToByte(tabType & 7);
                                byte jc = Convert.ToByte(tabType >> 3);
                                TabStopProperties item2 = new TabStopProperties(radix, jc);
                                item2.SetTarget(new ScaledValue(BitConverter.ToInt16(g.cide(), offset + j * 2)));
                                list.Add(item2);
                            }
                            // A later tab sprm replaces, rather than extends, the array built from
                            // an earlier one.
                            tabStops = list.ToArray();
                            break;
                        }
                }
            }
        }
        if (pageRecord != null)
        {
            sectionProperties = new SectionProperties();
            sectionProperties.ParseSectionProperties(document, pageRecord);
        }
        // Groups for which ChildNode2.cbkj returns 0 are set to null, so WriteProperties skips
        // them and GetRules reports them as null.
        if (ChildNode2.cbkj(borderSettings) == 0)
        {
            borderSettings = null;
        }
        if (ChildNode2.cbkj(listSettings) == 0)
        {
            listSettings = null;
        }
        if (ChildNode2.cbkj(outlineSettings) == 0)
        {
            outlineSettings = null;
        }
        if (ChildNode2.cbkj(spacing) == 0)
        {
            spacing = null;
        }
        if (ChildNode2.cbkj(justification) == 0)
        {
            justification = null;
        }
        if (ChildNode2.cbkj(listProperties) == 0)
        {
            listProperties = null;
        }
    }

    internal void WriteProperties(ContentWriter writer, DocumentContext3 context)
    {
        // Only set fields are written, in this fixed order. Borders, outline, justification, tabs
        // and the remaining flags are not written by this method.
        if (widowControl != null)
        {
            // Widow control is written as 2 when enabled and 1 when not, with that same value
            // under two attribute names.
            int value = widowControl.IsEnabled() ? 2 : 1;
            writer.bmmb(new XmlAttribute2(StringTable5.Lookup(-844724796), value.ToString()));
            writer.bmmb(new XmlAttribute2(StringTable5.Lookup(-844724778), value.ToString()));
        }
        if (keepWithNext != null)
        {
            writer.bmmb(new XmlAttribute2(StringTable5.Lookup(-844724775), keepWithNext.IsEnabled() ? StringTable5.Lookup(-844724744) : StringTable5.Lookup(-844740210)));
        }
        if (keepLines != null)
        {
            writer.bmmb(new XmlAttribute2(StringTable5.Lookup(-844724853), keepLines.IsEnabled() ? StringTable5.Lookup(-844724744) : StringTable5.Lookup(-844740210)));
        }
        if (pageBreakBefore != null)
        {
            // The enabled text for page break before comes from a different table entry than the
            // one the keep flags use, while the disabled text is shared.
            writer.bmmb(new XmlAttribute2(StringTable5.Lookup(-844724821), pageBreakBefore.IsEnabled() ? StringTable5.Lookup(-844729412) : StringTable5.Lookup(-844740210)));
        }
        if (listSettings != null)
        {
            listSettings.buhb(writer, context);
        }
        if (shading != null)
        {
            shading.WriteShading(writer);
        }
        if (spacing != null)
        {
            // Spacing attributes are written with an empty string as the second argument.
            spacing.WriteAttributes(writer, string.Empty);
        }
        if (listProperties != null)
        {
            // listProperties receives this object as its third argument along with the writer and
            // context.
            listProperties.WriteCellStyle(writer, context, this);
        }
    }

    /// <summary>
    /// Returns the first tab stop whose justification equals the argument, scanning in array order,
    /// so asking for Clear finds cleared positions. It returns false when no tab sprm was read or
    /// when nothing matches.
    /// </summary>
    internal bool TryGetTabStop(TabStopProperties.WtabJCValue justificationValue, out TabStopProperties tabStop)
    {
        tabStop = null;
        if (tabStops == null)
        {
            return false;
        }
        TabStopProperties[] array = tabStops;
        foreach (TabStopProperties candidate in array)
        {
            if (candidate.GetJustification() == justificationValue)
            {
                tabStop = candidate;
                return true;
            }
        }
        return false;
    }

    public NameValuePair2[] GetSheets()
    {
        // Always returns an empty array.
        return new NameValuePair2[0];
    }

    public ChildNode2[] GetRules()
    {
        // Entries come in a fixed order and null values are still added. The exceptions are
        // styleData, which is left out when omitStyleData is set, and tabs, which are added only
        // when present and then wrapped in a SourceCollection.
        List<ChildNode2> list = new List<ChildNode2>();
        if (!omitStyleData)
        {
            list.Add(new ChildNode2(StringTable5.Lookup(-844725158), styleData));
        }
        list.Add(new ChildNode2(StringTable5.Lookup(-844724808), keepWithNext));
        list.Add(new ChildNode2(StringTable5.Lookup(-844724663), keepLines));
        list.Add(new ChildNode2(StringTable5.Lookup(-844724647), pageBreakBefore));
        list.Add(new ChildNode2(StringTable5.Lookup(-844724621), borderSettings));
        list.Add(new ChildNode2(StringTable5.Lookup(-844724731), widowControl));
        list.Add(new ChildNode2(StringTable5.Lookup(-844724718), listProperties));
        list.Add(new ChildNode2(StringTable5.Lookup(-844724699), suppressLineNumbers));
        list.Add(new ChildNode2(StringTable5.Lookup(-844724676), listSettings));
        list.Add(new ChildNode2(StringTable5.Lookup(-844724543), shading));
        if (tabStops != null)
        {
            SourceCollection value = new SourceCollection(tabStops);
            list.Add(new ChildNode2(StringTable5.Lookup(-844724521), value));
        }
        list.Add(new ChildNode2(StringTable5.Lookup(-844724516), suppressAutoHyphens));
        list.Add(new ChildNode2(StringTable5.Lookup(-844724494), kinsoku));
        list.Add(new ChildNode2(StringTable5.Lookup(-844724604), wordWrap));
        list.Add(new ChildNode2(StringTable5.Lookup(-844724587), overflowPunctuation));
        list.Add(new ChildNode2(StringTable5.Lookup(-844724575), topLinePunctuation));
        list.Add(new ChildNode2(StringTable5.Lookup(-844724546), autoSpaceDE));
        list.Add(new ChildNode2(StringTable5.Lookup(-844724404), autoSpaceDN));
        list.Add(new ChildNode2(StringTable5.Lookup(-844727922), bidi));
        list.Add(new ChildNode2(StringTable5.Lookup(-844724390), reservedFlag1));
        list.Add(new ChildNode2(StringTable5.Lookup(-844724363), reservedFlag2));
        list.Add(new ChildNode2(StringTable5.Lookup(-844724476), spacing));
        list.Add(new ChildNode2(StringTable5.Lookup(-844724458), outlineSettings));
        list.Add(new ChildNode2(StringTable5.Lookup(-844724452), contextualSpacing));
        list.Add(new ChildNode2(StringTable5.Lookup(-844724428), suppressOverlap));
        list.Add(new ChildNode2(StringTable5.Lookup(-844725213), justification));
        list.Add(new ChildNode2(StringTable5.Lookup(-844724274), textDirection));
        list.Add(new ChildNode2(StringTable5.Lookup(-844724262), textAlignment));
        list.Add(new ChildNode2(StringTable5.Lookup(-844724234), extensions));
        list.Add(new ChildNode2(StringTable5.Lookup(-844724347), paragraphGroup));
        list.Add(new ChildNode2(StringTable5.Lookup(-844725200), characterProperties));
        list.Add(new ChildNode2(StringTable5.Lookup(-844730124), sectionProperties));
        return list.ToArray();
    }
}
