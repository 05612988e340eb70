/*
 * Collects one paragraph's formatting from a list of sprm entries and exposes it for writing and
 * for enumeration. LoadProperties first builds fresh helper objects, then offers each sprm to
 * those helpers in a fixed order. A sprm that no helper claims is decoded by opcode into the
 * boolean flags, shading, list index or tab stops. Helpers that end up with no named entries are
 * replaced by null. WriteProperties later emits a subset of these values into an RtfContainer.
 * BuildLinkEntries lists every property under a decoded name, including properties that are still
 * null.
 */
namespace DraneZo {
    using System.Collections.Generic;
    using BitConverter = System.BitConverter;
    using Convert = System.Convert;

    /// <summary>
    /// Every property field stays null until LoadProperties or a setter assigns it. Both
    /// WriteProperties and TryGetTab test for null before they use a value.
    /// </summary>
    internal sealed class ParagraphProperties2 : IResources
    {
        /// <summary>
        /// Fixed at construction. When true, BuildLinkEntries leaves out the font name entry.
        /// </summary>
        private bool excludeFontInfo;

        /// <summary>
        /// Built by LoadProperties from the header entry at the paragraph's index.
        /// </summary>
        private NamedStringValue2 fontInfo;

        /// <summary>Specifies whether the paragraph should be kept on the same page as the following paragraph.</summary>
        private BoolFlagValue keepWithNext;

        /// <summary>
        /// Specifies whether all the lines of the paragraph are to be kept on the same page.
        /// </summary>
        private BoolFlagValue keepLinesTogether;

        /// <summary>
        /// Specifies whether there shall be a page break before the paragraph.
        /// </summary>
        private BoolFlagValue pageBreakBefore;

        /// <summary>
        /// Null after LoadProperties when the frame helper counted no named entries.
        /// </summary>
        private FrameProperties frameProperties;

        /// <summary>
        /// Specifies whether widow/orphan control is applied to the paragraph.
        /// </summary>
        private BoolFlagValue widowControl;

        /// <summary>
        /// Null after LoadProperties when no entry was counted in it.
        /// </summary>
        private ParagraphListFormat listFormat;

        /// <summary>
        /// Specifies whether line numbers are suppressed for the paragraph.
        /// </summary>
        private BoolFlagValue suppressLineNumbers;

        /// <summary>
        /// Receives border sprms during loading. It is written through ApplyState, which needs the
        /// style catalog.
        /// </summary>
        private BorderSprmHandler borders;

        /// <summary>
        /// Specifies the paragraph shading to be applied to a paragraph.
        /// </summary>
        private PatternFill shading;

        /// <summary>
        /// Specifies the tab stops which apply to this paragraph.
        /// </summary>
        private TabStop[] tabStops;

        /// <summary>
        /// Specifies whether automatic hyphenation is suppressed for the paragraph.
        /// </summary>
        private BoolFlagValue noAutoHyphenation;

        /// <summary>
        /// Specifies whether east Asian typography is to be adjusted for begin and end characters.
        /// </summary>
        private BoolFlagValue kinsoku;

        /// <summary>
        /// Specifies whether an Asian word can break across a line.
        /// </summary>
        private BoolFlagValue wordWrap;

        /// <summary>
        /// Specifies whether punctuations in excess are to be hung outside the right edge of the text waistline.
        /// </summary>
        private BoolFlagValue overflowPunctuation;

        /// <summary>
        /// Specifies whether to compress punctuation at the start of a line.
        /// </summary>
        private BoolFlagValue topLinePunctuation;

        /// <summary>
        /// Specifies whether spacing between Latin and East Asian text is adjusted automatically.
        /// </summary>
        private BoolFlagValue autoSpaceDE;

        /// <summary>
        /// Specifies whether spacing between East Asian text and numbers is adjusted automatically.
        /// </summary>
        private BoolFlagValue autoSpaceDN;

        /// <summary>
        /// Specifies whether a paragraph is to be treated as a general right to left paragraph.
        /// </summary>
        private BoolFlagValue bidi;

        private BoolFlagValue reservedFlag1;

        private BoolFlagValue reservedFlag2;

        /// <summary>
        /// Specifies the property values for section and paragraph spacings between lines.
        /// </summary>
        private LineSpacingProperties lineSpacing;

        /// <summary>
        /// Null after LoadProperties when no indent sprm left a named entry in it.
        /// </summary>
        private ParagraphIndentModifier indentModifier;

        /// <summary>
        /// Specifies whether spacing between paragraphs of the same style is ignored.
        /// </summary>
        private BoolFlagValue contextualSpacing;

        /// <summary>
        /// Specifies whether any frames, shapes or paragraph whose bounding rectangle may otherwise overlap this
        /// paragraph’s bounding rectangle should be positioned to avoid overlapping this paragraph’s bounding rectangle
        /// and should subsequently be moved if overlap is unavoidable.
        /// </summary>
        private BoolFlagValue noAllowOverlap;

        /// <summary>
        /// Null after LoadProperties when the justification helper counted no entries.
        /// </summary>
        private JustificationProperty justification;

        private TextDirectionHolder textDirection;

        private ObjectInfo objectInfo;

        private CounterValue2 counterValue;

        /// <summary>
        /// Set only by sprmPIpgp, from the first four operand bytes.
        /// </summary>
        private CounterValue2 paragraphListIndex;

        /// <summary>
        /// Set only when LoadProperties receives a non-null mark sprm list.
        /// </summary>
        private RunProperties2 runProperties;

        /// <summary>
        /// Set only when LoadProperties receives a non-null record collection.
        /// </summary>
        private SectionProperties sectionProperties;

        private CounterValue2 outlineLevel;

        /// <summary>
        /// No property is read here. Callers must run LoadProperties or the setters before writing
        /// or enumerating.
        /// </summary>
        internal ParagraphProperties2(bool excludeFontInfo)
        {
            this.excludeFontInfo = excludeFontInfo;
        }

        /// <summary>
        /// Returns the list format field, which is null when LoadProperties found nothing to count
        /// in it.
        /// </summary>
        public ParagraphListFormat GetFrame()
        {
            return listFormat;
        }

        public void SetFrame(ParagraphListFormat value)
        {
            listFormat = value;
        }

        /// <summary>
        /// Specifies the tab stops which apply to this paragraph
        /// </summary>
        public TabStop[] GetTabStops()
        {
            // Returns the stored array itself, so changes a caller makes to its elements are seen
            // by this instance.
            return tabStops;
        }

        public void SetTabStops(TabStop[] value)
        {
            tabStops = value;
        }

        public ParagraphIndentModifier GetRowInfo()
        {
            // Returns the indent helper, or null when loading left it empty.
            return indentModifier;
        }

        public void SetRowInfo(ParagraphIndentModifier value)
        {
            indentModifier = value;
        }

        public RunProperties2 GetSectionInfo()
        {
            // Returns the run properties, which are null unless mark sprms were supplied to
            // LoadProperties.
            return runProperties;
        }

        public void SetSectionInfo(RunProperties2 value)
        {
            runProperties = value;
        }

        public SectionProperties GetPictureInfo()
        {
            // Returns the section properties, which are null unless LoadProperties was given
            // records.
            return sectionProperties;
        }

        public void SetPictureInfo(SectionProperties value)
        {
            sectionProperties = value;
        }

        public NamedStringValue2 GetFontInfo()
        {
            return fontInfo;
        }

        public void SetFontInfo(NamedStringValue2 value)
        {
            fontInfo = value;
        }

        /// <seealso cref="FrameProperties"/>
        public FrameProperties GetCharacterProps()
        {
            // Null when LoadProperties found no frame entries.
            return frameProperties;
        }

        /// <seealso cref="LineSpacingProperties"/>
        public LineSpacingProperties GetDrawingInfo()
        {
            // Null when LoadProperties found no line spacing entries.
            return lineSpacing;
        }

        /// <summary>
        /// The index selects both this paragraph's header entry and the value passed to the run
        /// properties, so it must be a valid position in the header list. Calling this again
        /// rebuilds the helpers but keeps earlier boolean flags, shading and tab stops unless new
        /// sprms overwrite them.
        /// </summary>
        internal void LoadProperties(DocumentSession session, List<SprmEntry> sprms, int index, SizedItemList markSprms, RecordCollection2 records, int reserved)
        {
            // These six helpers are recreated first because the sprm loop below offers every entry
            // to them.
            frameProperties = new FrameProperties();
            borders = new BorderSprmHandler();
            indentModifier = new ParagraphIndentModifier();
            lineSpacing = new LineSpacingProperties();
            justification = new JustificationProperty();
            listFormat = new ParagraphListFormat();

            if (markSprms != null)
            {
                runProperties = new RunProperties2();
                // The index is narrowed to ushort here. The false argument is passed through
                // unchanged to ApplySprms.
                runProperties.ApplySprms(session, markSprms.GetItems(), false, (ushort)index);
            }

            // The style name comes from the session header's list at the same index and is cleaned
            // before being wrapped.
            fontInfo = new NamedStringValue2(StyleDefinition.ReadCleanName(session.GetHeaderPart().cagi()[index]));

            foreach (SprmEntry sprm in sprms)
            {
                // Short-circuit order matters. The first helper that accepts a sprm consumes it,
                // so a sprm accepted by the indent helper never reaches the line spacing or later
                // handlers.
                if (indentModifier.TryParseIndentSprm(sprm) || lineSpacing.ApplyOperand(sprm) ||
                    justification.ReadJustification(sprm) || borders.TryAssignBorder(sprm) || frameProperties.ApplyProperty(sprm) ||
                    listFormat.TryApplySprm(sprm))
                {
                    continue;
                }

                // Only sprms that no helper claimed reach this switch. Opcodes with no case are
                // silently ignored.
                switch ((SprmOperation)sprm.GetSprm().ewso())
                {
                    case SprmOperation.sprmPFKeepFollow:
                        // Each flag reads only the first operand byte, so these sprms need at
                        // least one operand byte.
                        keepWithNext = new BoolFlagValue((int)sprm.ToBytes()[0]);
                        break;
                    case SprmOperation.sprmPFKeep:
                        keepLinesTogether = new BoolFlagValue((int)sprm.ToBytes()[0]);
                        break;
                    case SprmOperation.sprmPFPageBreakBefore:
                        pageBreakBefore = new BoolFlagValue((int)sprm.ToBytes()[0]);
                        break;
                    case SprmOperation.sprmPFNoAllowOverlap:
                        noAllowOverlap = new BoolFlagValue((int)sprm.ToBytes()[0]);
                        break;
                    case SprmOperation.sprmPFBiDi:
                        bidi = new BoolFlagValue((int)sprm.ToBytes()[0]);
                        break;
                    case SprmOperation.sprmPFContextualSpacing:
                        contextualSpacing = new BoolFlagValue((int)sprm.ToBytes()[0]);
                        break;
                    case SprmOperation.sprmPFKinsoku:
                        kinsoku = new BoolFlagValue((int)sprm.ToBytes()[0]);
                        break;
                    case SprmOperation.sprmPFOverflowPunct:
                        overflowPunctuation = new BoolFlagValue((int)sprm.ToBytes()[0]);
                        break;
                    case SprmOperation.sprmPFNoAutoHyph:
                        noAutoHyphenation = new BoolFlagValue((int)sprm.ToBytes()[0]);
                        break;
                    case SprmOperation.sprmPFNoLineNumb:
                        suppressLineNumbers = new BoolFlagValue((int)sprm.ToBytes()[0]);
                        break;
                    case SprmOperation.sprmPFTopLinePunct:
                        topLinePunctuation = new BoolFlagValue((int)sprm.ToBytes()[0]);
                        break;
                    case SprmOperation.sprmPFWidowControl:
                        widowControl = new BoolFlagValue((int)sprm.ToBytes()[0]);
                        break;
                    case SprmOperation.sprmPFWordWrap:
                        wordWrap = new BoolFlagValue((int)sprm.ToBytes()[0]);
                        break;
                    case SprmOperation.sprmPFAutoSpaceDE:
                        autoSpaceDE = new BoolFlagValue((int)sprm.ToBytes()[0]);
                        break;
                    case SprmOperation.sprmPFAutoSpaceDN:
                        autoSpaceDN = new BoolFlagValue((int)sprm.ToBytes()[0]);
                        break;
                    // Recognised but deliberately not stored.
                    case SprmOperation.sprmPFLocked:
                        break;

                    case SprmOperation.sprmPIpgp:
                        // Reads four bytes from offset 0 in machine byte order, so the operand
                        // must have at least four bytes.
                        paragraphListIndex = new CounterValue2(BitConverter.ToInt32(sprm.ToBytes(), 0));
                        break;
                    case SprmOperation.sprmPShd80:
                    // Both shading variants are handed whole to PatternFill, which decodes the
                    // operand itself.
                    case SprmOperation.sprmPShd:
                        shading = new PatternFill(sprm);
                        break;
                    case SprmOperation.sprmPChgTabsPapx:
                    case SprmOperation.sprmPChgTabs:
                        List<TabStop> tabs = new List<TabStop>();

                        // Starting at 1 skips the first operand byte, so the count of added tabs
                        // is read from byte 1.
                        int i = 1;
                        byte addedTabs = sprm.ToBytes()[i];
                        i++;
                        for (int k = 0; k < addedTabs; k++)
                        {
                            // Added tabs are marked Clear and carry only a position, which is
                            // stored through SetShading.
                            TabStop tab = new TabStop();
                            tab.SetJustification(TabStop.WtabJCValue.Clear);
                            tab.SetShading(new AbsolutePosition((int)BitConverter.ToInt16(sprm.ToBytes(), i)));
                            tabs.Add(tab);
                            // Both variants hold these positions 2 bytes apart.
                            i += 2;
                        }
                        // sprmPChgTabs follows them with one more 2-byte value per tab, so with 3
                        // added tabs the delete count sits at byte 14 there and at byte 8 otherwise.
                        if ((SprmOperation)sprm.GetSprm().ewso() == SprmOperation.sprmPChgTabs)
                        {
                            i += addedTabs * 2;
                        }

                        // After this byte, i points at the first deleted-tab position.
                        byte deletedTabs = sprm.ToBytes()[i];
                        i += 1;
                        // Each deleted tab uses one 2-byte position and one descriptor byte, and
                        // the descriptors come after all the positions. With i at 9 and 2 deleted
                        // tabs, the positions sit at bytes 9 to 12 and the descriptors at bytes 13
                        // and 14.
                        for (int k = 0; k < deletedTabs; k++)
                        {
                            byte del_tab_value = sprm.ToBytes()[i + deletedTabs * 2 + k];
                            // Splits the descriptor into its low 3 bits and the remaining high
                            // bits. For 0x1A that gives 2 and 3.
                            byte additionalInfo = Convert.ToByte(Convert.ToInt32(del_tab_value) & 0x07);
                            byte val2 = Convert.ToByte(del_tab_value >> 3);
                            var deletedTab = new TabStop(additionalInfo, val2);
                            deletedTab.SetShading(new AbsolutePosition((int)BitConverter.ToInt16(sprm.ToBytes(), i + k * 2)));
                            tabs.Add(deletedTab);
                        }

                        // Replaces any earlier tab array rather than merging with it. Added tabs
                        // come first, followed by deleted tabs.
                        tabStops = tabs.ToArray();
                        break;
                    case SprmOperation.sprmPOutLvl:
                        // Recognised but not stored.
                        break;
                }
            }
            // The record collection may be null, in which case the section properties stay unset.
            if (records != null)
            {
                sectionProperties = new SectionProperties();
                sectionProperties.ReadSections(session, records);
            }

            // Helpers with no counted entries become null, so getters, WriteProperties and
            // BuildLinkEntries treat them as absent. Shading and tab stops are never pruned here
            // because they are null unless a sprm created them.
            if (ItemDescriptor4.CountNamedEntries(frameProperties) == 0)
            {
                frameProperties = null;
            }
            if (ItemDescriptor4.CountNamedEntries(borders) == 0)
            {
                borders = null;
            }
            if (ItemDescriptor4.CountNamedEntries(indentModifier) == 0)
            {
                indentModifier = null;
            }
            if (ItemDescriptor4.CountNamedEntries(lineSpacing) == 0)
            {
                lineSpacing = null;
            }
            if (ItemDescriptor4.CountNamedEntries(justification) == 0)
            {
                justification = null;
            }
            if (ItemDescriptor4.CountNamedEntries(listFormat) == 0)
            {
                listFormat = null;
            }
        }

        /// <summary>
        /// Writes only widow control, the keep and page-break flags, borders, shading, line spacing
        /// and list format, in that order. Null values are skipped.
        /// </summary>
        internal void WriteProperties(RtfContainer writer, StyleCatalog2 styles)
        {
            if (widowControl != null)
            {
                // An enabled flag writes 2 and a disabled one writes 1, and the same count is
                // written under two separate keys.
                int lines = widowControl.IsEnabled() ? 2 : 1;
                writer.AddItem(new TextDefaults(StringDecoder2.GetString(1580672209), lines.ToString()));
                writer.AddItem(new TextDefaults(StringDecoder2.GetString(1580672231), lines.ToString()));
            }
            if (keepWithNext != null)
            {
                // The key is always written once the flag exists, with one of two values that
                // depend on the flag's state.
                writer.AddItem(new TextDefaults(StringDecoder2.GetString(1580672250), keepWithNext.IsEnabled() ? StringDecoder2.GetString(1580672149) : StringDecoder2.GetString(1580722351)));
            }
            if (keepLinesTogether != null)
            {
                writer.AddItem(new TextDefaults(StringDecoder2.GetString(1580672168), keepLinesTogether.IsEnabled() ? StringDecoder2.GetString(1580672149) : StringDecoder2.GetString(1580722351)));
            }
            if (pageBreakBefore != null)
            {
                // The enabled value used here differs from the one used for the two keep flags
                // above.
                writer.AddItem(new TextDefaults(StringDecoder2.GetString(1580672840), pageBreakBefore.IsEnabled() ? StringDecoder2.GetString(1580719449) : StringDecoder2.GetString(1580722351)));
            }
            if (borders != null)
            {
                borders.ApplyState(writer, styles);
            }
            if (shading != null)
            {
                shading.WriteAttributes(writer);
            }
            if (lineSpacing != null)
            {
                // Line spacing is written with an empty string as its second argument.
                lineSpacing.WriteStyleAttributes(writer, string.Empty);
            }
            if (listFormat != null)
            {
                // Receives this instance as well as the writer and styles.
                listFormat.WriteListLabel(writer, styles, this);
            }
        }

        /// <summary>
        /// Returns the first tab whose justification matches, in array order, so added tabs are
        /// found before deleted ones. A null tab array gives false with a null result.
        /// </summary>
        internal bool TryGetTab(TabStop.WtabJCValue value, out TabStop result)
        {
            result = null;
            if (tabStops == null)
            {
                return false;
            }

            foreach (var tab in tabStops)
            {
                if (tab.GetJustification() == value)
                {
                    result = tab;
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// No plain entries are produced. All properties are exposed through BuildLinkEntries.
        /// </summary>
        public ItemDescriptor2[] BuildEntries()
        {
            return new ItemDescriptor2[0];
        }

        /// <summary>
        /// Entries come out in a fixed order, and most are added even when their value is null. The
        /// font name is left out when excludeFontInfo is set, and the tab list entry only appears
        /// when tab stops exist.
        /// </summary>
        public ItemDescriptor4[] BuildLinkEntries()
        {
            List<ItemDescriptor4> entries = new List<ItemDescriptor4>();

            if (!excludeFontInfo)
                entries.Add(new ItemDescriptor4(StringDecoder2.GetString(1580672379), fontInfo));

            entries.Add(new ItemDescriptor4(StringDecoder2.GetString(1580672853), keepWithNext));
            entries.Add(new ItemDescriptor4(StringDecoder2.GetString(1580672874), keepLinesTogether));
            entries.Add(new ItemDescriptor4(StringDecoder2.GetString(1580672890), pageBreakBefore));
            entries.Add(new ItemDescriptor4(StringDecoder2.GetString(1580672768), frameProperties));
            entries.Add(new ItemDescriptor4(StringDecoder2.GetString(1580672790), widowControl));
            entries.Add(new ItemDescriptor4(StringDecoder2.GetString(1580672803), listFormat));
            entries.Add(new ItemDescriptor4(StringDecoder2.GetString(1580672822), suppressLineNumbers));
            entries.Add(new ItemDescriptor4(StringDecoder2.GetString(1580672985), borders));
            entries.Add(new ItemDescriptor4(StringDecoder2.GetString(1580672978), shading));
            if (tabStops != null)
            {
                // The raw tab array is wrapped so that it can be listed as a single entry.
                TabStopList tabList = new TabStopList(tabStops);
                entries.Add(new ItemDescriptor4(StringDecoder2.GetString(1580672996), tabList));
            }
            entries.Add(new ItemDescriptor4(StringDecoder2.GetString(1580673017), noAutoHyphenation));
            entries.Add(new ItemDescriptor4(StringDecoder2.GetString(1580672899), kinsoku));
            entries.Add(new ItemDescriptor4(StringDecoder2.GetString(1580672913), wordWrap));
            entries.Add(new ItemDescriptor4(StringDecoder2.GetString(1580672934), overflowPunctuation));
            entries.Add(new ItemDescriptor4(StringDecoder2.GetString(1580672946), topLinePunctuation));
            entries.Add(new ItemDescriptor4(StringDecoder2.GetString(1580672607), autoSpaceDE));
            entries.Add(new ItemDescriptor4(StringDecoder2.GetString(1580672617), autoSpaceDN));
            entries.Add(new ItemDescriptor4(StringDecoder2.GetString(1580718255), bidi));
            entries.Add(new ItemDescriptor4(StringDecoder2.GetString(1580672635), reservedFlag1));
            entries.Add(new ItemDescriptor4(StringDecoder2.GetString(1580672518), reservedFlag2));
            entries.Add(new ItemDescriptor4(StringDecoder2.GetString(1580672529), lineSpacing));
            entries.Add(new ItemDescriptor4(StringDecoder2.GetString(1580672551), indentModifier));
            entries.Add(new ItemDescriptor4(StringDecoder2.GetString(1580672569), contextualSpacing));
            entries.Add(new ItemDescriptor4(StringDecoder2.GetString(1580672705), noAllowOverlap));
            entries.Add(new ItemDescriptor4(StringDecoder2.GetString(1580672304), justification));
            entries.Add(new ItemDescriptor4(StringDecoder2.GetString(1580672751), textDirection));
            entries.Add(new ItemDescriptor4(StringDecoder2.GetString(1580672763), objectInfo));
            entries.Add(new ItemDescriptor4(StringDecoder2.GetString(1580672647), counterValue));
            entries.Add(new ItemDescriptor4(StringDecoder2.GetString(1580672662), paragraphListIndex));
            entries.Add(new ItemDescriptor4(StringDecoder2.GetString(1580672477), runProperties));
            entries.Add(new ItemDescriptor4(StringDecoder2.GetString(1580716417), sectionProperties));

            return entries.ToArray();
        }
    }
}
