using System;
using System.Collections.Generic;
using System.Linq;

internal static class GlyphShaping
{
    private sealed class GlyphReportWriter
    {
        public AnnotationCollection2 Glyphs;

        /// <exception cref="T:System.NullReferenceException">
        /// The <paramref name="glyph" /> parameter is <see langword="null" />. </exception>
        internal string FormatGlyphLine(ElementState3 glyph, int index)
        {
            string start = glyph.linkTarget == null ? "0" : glyph.linkTarget.Start.ToString();
            string end = glyph.linkTarget == null ? "0" : glyph.linkTarget.End.ToString();
            string line = string.Format(StringDecoder2.GetString(1580476790), new object[] {
                GlyphShaping.FormatGlyphInfo(Glyphs, index),
                start,
                end
            });
            return line;
        }
    }

    /// <summary>
    /// Reads a signed field of bitCount bits that starts bitOffset bits from the most significant
    /// end of a 16-bit word. For example, value 0xF000 with offset 0 and count 4 takes the top
    /// nibble 0xF, which has its sign bit set, so the result is -1.
    /// </summary>
    public static sbyte ExtractSignedBits(ushort value, int bitOffset, int bitCount)
    {
        int end = bitOffset + bitCount;
        int mask = (int)(Math.Pow(2.0, bitCount) - 1.0);
        // The field must end inside the 16-bit word, so an offset of 12 with a count of 8 is
        // rejected.
        if (end > 16)
            throw new ArgumentException(string.Format("Wrong bitOffSet and numBits: {0} {1}", bitOffset, bitCount));

        sbyte result = 0;
        // A field that ends before bit 16 is shifted right so its last bit becomes bit 0. A field
        // that ends exactly at bit 16 already sits there and only needs the mask.
        if (end < 16)
        {
            result = (sbyte)(value >> 16 - end);
            result = (sbyte)(result & mask);
        } else
        {
            result = (sbyte)(value & mask);
        }

        int signBit = (int)Math.Pow(2d, bitCount - 1);
        if ((result & signBit) == 0)
        {
            return result;
        }

        // When the sign bit is set, taking the two's complement within the mask gives the
        // magnitude, which is then negated. A 4-bit 0xE becomes 2 and then -2.
        result = (sbyte)((~result + 1) & mask);
        result = (sbyte)(-result);
        return result;
    }

    /// <summary>
    /// Converts font-unit offsets to the rendering size. With 2048 units per em and size 12, x =
    /// 1024 gives 6.
    /// </summary>
    public static void ScaleOffsets(double x, double y, uint unitsPerEm, double size, out double scaledX, out double scaledY)
    {
        double value = x;
        uint units = unitsPerEm;
        scaledX = (value / units) * size;
        scaledY = (y / (double)unitsPerEm) * size;
    }

    /// <summary>
    /// Converts font units to the rendering size as value / unitsPerEm * size. With 1000 units per
    /// em and size 10, 500 gives 5. A unitsPerEm of zero divides by zero, which gives infinity or
    /// NaN rather than an exception.
    /// </summary>
    public static double ScaleByRatio(double value, uint unitsPerEm, double size)
    {
        double amount = value;
        uint units = unitsPerEm;
        double factor = size;
        double result = (amount / units) * factor;
        return result;
    }

    /// <summary>
    /// Decides from the glyph's class and the lookup's header flags whether this lookup applies to
    /// the glyph. Base, ligature and mark classes are each checked against their own flag.
    /// </summary>
    public static bool ShouldApplyLookup(GlyphInfo glyph, StrokeStyle3 style, RecordBase3 record)
    {
        StrokeStyle3.PositionKind kind = StrokeStyle3.FromCode(style.GetStartCap().GetIndex(glyph));
        if (kind == StrokeStyle3.PositionKind.Base && record.GetHeader().bwqs())
            return true;
        if (kind == StrokeStyle3.PositionKind.Ligature && record.GetHeader().bwqt())
            return true;
        if (kind == StrokeStyle3.PositionKind.Mark)
        {
            if (record.GetHeader().bwqu())
                return true;
            if (record.GetHeader().bwqv())
            {
                // A lookup index beyond the language's table is reported rather than left to fail
                // with an index error.
                if (record.GetIndex() > style.GetDashStyle().gpgg().Length - 1)
                    throw new BindingException(string.Format("Unknow lookup {0} for current Language {1} ", record.GetIndex(),
                        record.GetKind()));
                return !style.GetDashStyle().gpgg()[record.GetIndex()].dhhs(glyph);
            }

            // A nonzero value here names a class that marks must match, so a mark whose class
            // differs from it is handled by this branch. Without class data this cannot be decided
            // and an exception is thrown.
            if (record.GetHeader().bwqw() != 0)
            {
                if (style.GetEndCap() == null)
                    throw new BindingException(string.Format(
                        "Feature {0} need GDEF info, but it was not exsist for current language {1}",
                        record.GetHeader().bwqw(), record.GetKind()));
                return style.GetEndCap().GetIndex(glyph) != record.GetHeader().bwqw();
            }
        }

        return false;
    }

    /// <summary>
    /// Class code 3 is treated as the mark class here and in IsMarkGlyph. Both methods must use the
    /// same code.
    /// </summary>
    public static bool IsMarkAt(LayoutItem5 item, int index)
    {
        return item.GetSource().GetTables().edco().GetStartCap()
            .GetIndex(item.GetCurrentItem()[index].GetOwner()) == 3;
    }

    public static bool IsMarkGlyph(OpenTypeFont font, GlyphInfo glyph)
    {
        return font.GetTables().edco().GetStartCap().GetIndex(glyph) == 3;
    }

    /// <summary>
    /// Starts from the record's fixed x and y. Only a format-3 record adds the device adjustments,
    /// and only along axes whose offset is nonzero.
    /// </summary>
    public static void AdjustPlacement(MetricsRecord record, LayoutItem5 item, out int x, out int y)
    {
        x = record.GetFirst();
        y = record.GetLast();
        switch (record.GetTotal())
        {
            case 3:
                if (item.GetOffsetX() != 0)
                {
                    x += record.GetStartMarker().eadb(item.GetOffsetX());
                }

                if (item.GetOffsetY() != 0)
                {
                    y += record.GetEndMarker().eadb(item.GetOffsetY());
                }

                break;
        }
    }

    /// <summary>
    /// Each bit of the record's code enables one adjustment. Bits 1, 2, 4 and 8 add fixed amounts
    /// to levels 4 to 7. Bits 16 to 128 add device-dependent amounts to the same levels, but only
    /// when the matching offset of the item is nonzero.
    /// </summary>
    public static void ApplyValueRecord(SegmentRecord record, LevelSettings settings, LayoutItem5 item)
    {
        if ((record.GetCode() & 1) != 0)
            settings.SetLevel4(settings.GetLevel4() + record.GetFirstCode());
        if ((record.GetCode() & 2) != 0)
            settings.SetLevel5(settings.GetLevel5() + record.GetSecondCode());
        if ((record.GetCode() & 4) != 0)
            settings.SetLevel6(settings.GetLevel6() + record.GetThirdCode());
        if ((record.GetCode() & 8) != 0)
            settings.SetLevel7(settings.GetLevel7() + record.GetFourthCode());
        if ((record.GetCode() & 16) != 0)
        {
            if (item.GetOffsetX() != 0)
            {
                settings.SetLevel4(settings.GetLevel4() + record.GetFirstList().eadb(item.GetOffsetX()));
            }
        }

        if ((record.GetCode() & 32) != 0)
        {
            if (item.GetOffsetY() != 0)
            {
                settings.SetLevel5(settings.GetLevel5() + record.GetSecondList().eadb(item.GetOffsetY()));
            }
        }

        if ((record.GetCode() & 64) != 0)
        {
            if (item.GetOffsetX() != 0)
            {
                settings.SetLevel6(settings.GetLevel6() + record.GetThirdList().eadb(item.GetOffsetX()));
            }
        }

        if ((record.GetCode() & 128) != 0)
        {
            if (item.GetOffsetY() != 0)
            {
                settings.SetLevel7(settings.GetLevel7() + record.GetFourthList().eadb(item.GetOffsetY()));
            }
        }
    }

    /// <summary>
    /// Creates the link target lazily, so a glyph that was never linked gets one here. An existing
    /// target keeps its Start and End values.
    /// </summary>
    public static void SetGlyphAdjustment(AnnotationCollection2 glyphs, int index, int linkIndex, LinkKind kind)
    {
        if (glyphs[index].linkTarget == null)
            glyphs[index].linkTarget = new SpanInfo2();
        glyphs[index].linkTarget.Index = linkIndex;
        glyphs[index].linkTarget.Kind = kind;
    }

    /// <summary>
    /// Sums the advances of glyphs from index from up to, but not including, index to. Indices out
    /// of range, or a from that is not before to, give 0, so the subtracting branch below is never
    /// reached.
    /// </summary>
    public static int SumAdvanceBetween(AnnotationCollection2 glyphs, int from, int to)
    {
        if (from < 0 || to < 0 || from >= glyphs.Count() || to >= glyphs.Count())
            return 0;
        if (from >= to)
            return 0;
        int total = 0;
        if (from < to)
        {
            for (int i = from; i < to; i++)
            {
                total += glyphs[i].GetLayoutState().GetLevel1();
            }
        } else
        {
            for (int j = to; j < from; j++)
            {
                total -= glyphs[j].GetLayoutState().GetLevel1();
            }
        }

        return total;
    }

    /// <summary>
    /// Only the owner and levels 1 to 3 fill the placeholders in this format. The remaining
    /// arguments are passed but never appear in the output.
    /// </summary>
    public static string FormatGlyphInfo(AnnotationCollection2 glyphs, int index)
    {
        LevelSettings state = glyphs[index].GetLayoutState();
        string str = string.Format(
            "F{0} {1} Tz 0 Tr {2} {3} {4} {5} Td", new object[] { glyphs[index].GetOwner(),
                                                                   state.GetLevel1(),
                                                                   state.GetLevel2(),
                                                                   state.GetLevel3(),
                                                                   state.GetLevel4(),
                                                                   state.GetLevel5(),
                                                                   state.GetLevel6(),
                                                                   state.GetLevel7(),
                                                                   state.Mode,
                                                                   state.Flags,
                                                                   state.IsEnabled });
        return str;
    }

    /// <summary>
    /// Builds a multi-line debug report: the glyph names, one positioning line per glyph, and the
    /// covered text range. A width of zero reports the text as not justified instead of computing
    /// the total advance.
    /// </summary>
    public static string DescribeGlyphs(AnnotationCollection2 glyphs, PdfElement element, double width)
    {
        GlyphShaping.GlyphReportWriter writer = new GlyphShaping.GlyphReportWriter();
        writer.Glyphs = glyphs;
        string range = string.Format(StringDecoder2.GetString(1580477208),
            writer.Glyphs.GetContext().GetName().Substring(writer.Glyphs.GetBounds().Left,
                                                           writer.Glyphs.GetBounds().Top),
            writer.Glyphs.GetBounds().Left,
            writer.Glyphs.GetBounds().Top);
        // The total advance is scaled with the font's units-per-em and the given width as the
        // size.
        string justification = width == 0.0 ? "not justified" : TotalAdvance(writer.Glyphs, element.FontSet().__n2491c46f2ae65192ad0a5db5(), width).ToString();
        string value =
            string.Format(
                StringDecoder2.GetString(1580477415), new object[] {
          writer.Glyphs.GetGeometry(),
          writer.Glyphs.GetPriority(),
          justification,
          string.Join(" ", writer.Glyphs.AllItems().Select<ElementState3, string>(_ => _.GetOwner().ToString()).ToArray<string>()),
          string.Join(" ", writer.Glyphs.AllItems().Select<ElementState3, string>(new System.Func<ElementState3, int, string>(writer.FormatGlyphLine)).ToArray<string>()),
          range
                });
        // The edit area line is added only when the collection carries a tag.
        if (glyphs.GetTag() != null)
        {
            value = value + string.Format("  /*edit area*/  {0}    &    {1}% \r\n ",
                glyphs.GetTag().axdp,
                glyphs.GetTag().axdq);
        }

        return value;
    }

    public static string JoinGlyphNames(AnnotationCollection2 glyphs)
    {
        string str = string.Format(
            "%First group of glyphs = [{0}]%\r\n",
            string.Join(" ", glyphs.AllItems().Select<ElementState3, string>(_ => _.GetOwner().ToString()).ToArray<string>()));
        return str;
    }

    /// <summary>
    /// Adds up the raw advances in font units first and scales once, which avoids rounding each
    /// glyph separately.
    /// </summary>
    public static double TotalAdvance(AnnotationCollection2 glyphs, uint unitsPerEm, double size)
    {
        int total = 0;
        foreach (ElementState3 glyph in glyphs.AllItems())
        {
            total += glyph.GetLayoutState().GetLevel1();
        }

        return ScaleByRatio(total, unitsPerEm, size);
    }

    /// <summary>
    /// Requires the class table, plus at least one of the substitution or positioning tables.
    /// </summary>
    public static bool HasLookupTables(PdfElement element)
    {
        OpenTypeFont font = element as OpenTypeFont;
        if (font != null)
        {
            if (font.GetTables().edco() != null)
                return font.GetTables().edcm() != null ||
                       font.GetTables().edck() != null;
        }

        return false;
    }

    /// <summary>
    /// Substitution runs before positioning for each run, because positioning has to see the glyphs
    /// that result from substitution. Positioning is skipped when that table is missing or not
    /// ready.
    /// </summary>
    public static LayoutItem5 ShapeText(OpenTypeFont font, string text)
    {
        LayoutItem5 result = BuildGlyphBuffer(font, text);
        if (result.IsVisible())
        {
            bool hasPositioning = font.GetTables().edck() != null &&
                                  font.GetTables().edck().IsReady();
            for (int i = 0; i < result.GetItems().Length; i++)
            {
                result.SetIndex(i);
                if (result.GetCurrentItem().IsConfigured())
                {
                    GlyphShaping.ApplyFeatureTable(font, result, FontTableKind.GSUB);
                    if (hasPositioning)
                    {
                        GlyphShaping.ApplyFeatureTable(font, result, FontTableKind.GPOS);
                    }
                }
            }
        }

        // Value records are applied after every run has been shaped. Span accumulation happens
        // only for a locked result.
        LayoutEngine3 engine = new LayoutEngine3(result);
        engine.ApplyValues();
        if (result.IsLocked())
        {
            engine.AccumulateSpans();
        }

        return result;
    }

    /// <summary>
    /// Same as ShapeText, but with substitutionOnly set it skips both the positioning pass and
    /// value application, so the glyph advances stay unpositioned.
    /// </summary>
    public static LayoutItem5 ShapeTextWithOptions(OpenTypeFont font, string text, bool substitutionOnly)
    {
        LayoutItem5 result = BuildGlyphBuffer(font, text);
        if (result.IsVisible())
        {
            bool hasPositioning = font.GetTables().edck() != null &&
                                  font.GetTables().edck().IsReady();
            for (int i = 0; i < result.GetItems().Length; i++)
            {
                result.SetIndex(i);
                if (result.GetCurrentItem().IsConfigured())
                {
                    GlyphShaping.ApplyFeatureTable(font, result, FontTableKind.GSUB);
                    if ((hasPositioning) && (!substitutionOnly))
                    {
                        GlyphShaping.ApplyFeatureTable(font, result, FontTableKind.GPOS);
                    }
                }
            }
        }

        if (substitutionOnly)
        {
            return result;
        }

        LayoutEngine3 engine = new LayoutEngine3(result);
        engine.ApplyValues();
        if (result.IsLocked())
        {
            engine.AccumulateSpans();
        }

        return result;
    }

    #region getShapingInformation

    /// <summary>
    /// Runs the lookups of one table for the current run. In lenient mode a missing script table or
    /// a failing lookup is skipped. Otherwise the error is wrapped, carrying the table kind and
    /// style name.
    /// </summary>
    private static void ApplyFeatureTable(
        OpenTypeFont shaper, LayoutItem5 shapingResult, FontTableKind tableKind)
    {
        Table2 ex;
        CellFactory factory = new CellFactory(shaper, shapingResult);
        ResourceTable table =
            tableKind == FontTableKind.GSUB
                ? shaper.GetTables().edcm().gvcy()[shapingResult.GetCurrentItem().GetPath()]
                : shaper.GetTables().edck().gvcy()[shapingResult.GetCurrentItem().GetPath()];
        if (table == null)
        {
            if (RuntimeConfig.GetInstance().GetMode() == RuntimeConfig.LookupMode.Lenient)
            {
                return;
            }

            throw ExceptionHelper2.ajoh(typeof(Table2),
                          ErrorInfo5.CreateFrom(
                              ErrorCodes2.cutt,
                              new object[] { shapingResult.GetCurrentItem().GetPath() }));
        }

        ArrayRecord defaultEntry = table.GetDefaultEntry();
        // A flags value of ushort.MaxValue means the default entry carries no single lookup. In
        // that case the lookup list is resolved from the features and the run's mode instead.
        if (defaultEntry.GetFlags() != ushort.MaxValue)
        {
            try {
                factory.GetLayer(tableKind).__nc590d285c4409feea3e773c1(defaultEntry.GetFlags(), shapingResult);
            }

            catch (Table2 exception)
            {
                ex = exception;
                if (RuntimeConfig.GetInstance().GetMode() != RuntimeConfig.LookupMode.Lenient)
                {
                    GlyphShaping.ThrowTableError(shapingResult, tableKind, ex);
                }
            }
            catch (System.Exception inner)
            {
                if (RuntimeConfig.GetInstance().GetMode() != RuntimeConfig.LookupMode.Lenient)
                {
                    GlyphShaping.ThrowTableError(shapingResult, tableKind, inner);
                }
            }
        }
        else
        {
            ILayer layer = factory.GetLayer(tableKind);
            ItemCollection8 features = tableKind == FontTableKind.GSUB
                                           ? shaper.GetTables().edcm().gvcz()
                                           : shaper.GetTables().edck().gvcz();
            ushort[] lookupIndices = Tokenizer2.dsar(tableKind, shapingResult.GetCurrentItem().GetMode(),
                defaultEntry, features);
            // Each lookup's failure is handled on its own, so in lenient mode later lookups still
            // run.
            foreach (ushort value in lookupIndices)
            {
                try
                {
                    layer.__nc590d285c4409feea3e773c1(value, shapingResult);
                }

                catch (Table2 exception2)
                {
                    ex = exception2;
                    if (RuntimeConfig.GetInstance().GetMode() != RuntimeConfig.LookupMode.Lenient)
                    {
                        GlyphShaping.ThrowTableError(shapingResult, tableKind, ex);
                    }
                }
                catch (System.Exception inner)
                {
                    if (RuntimeConfig.GetInstance().GetMode() != RuntimeConfig.LookupMode.Lenient)
                    {
                        GlyphShaping.ThrowTableError(shapingResult, tableKind, inner);
                    }
                }
            }
        }
    }

    private static void ThrowTableError(LayoutItem5 shaperResult, FontTableKind tableKind,
                             System.Exception ex)
    {
        // A missing style reports an empty name rather than failing while building the error.
        string exceptionInfo = shaperResult.GetStyle() != null ? shaperResult.GetStyle().GetName() : string.Empty;
        throw ExceptionHelper2.ajoh(typeof(Table2), ErrorInfo5.CreateFrom(ErrorCodes2.cutu,
                                              new object[] { tableKind, exceptionInfo }), ex);
    }

    #endregion

    /// <summary>
    /// Full shaping with direction runs is used only when both the class table and the substitution
    /// table are present and ready. Otherwise the whole text is treated as one left-to-right run.
    /// </summary>
    public static LayoutItem5 BuildGlyphBuffer(OpenTypeFont font, string text)
    {
        if (font.GetTables().edco() != null && font.GetTables().edco().IsReady() && font.GetTables().edcm() != null && font.GetTables().edcm().IsReady())
        {
            EntryCollection9 runs = GlyphShaping.SegmentText(text);
            LayoutItem5 result = new LayoutItem5(text, font, runs, true);
            List<AnnotationCollection2> list = new List<AnnotationCollection2>();
            foreach (LayoutSlot run in runs.Entries)
            {
                // Each run is cut out of the text by its start and length, and built into its own
                // glyph collection.
                string segment = result.GetName().Substring(run.Left, run.Top);
                IRequestBuilder builder = FilterFactory.Create(result, segment);
                list.Add(builder.Create(segment, run));
            }

            result.SetItems(list);
            return result;
        }

        return GlyphShaping.BuildSimpleBuffer(font, text);
    }

    private static LayoutItem5 BuildSimpleBuffer(OpenTypeFont font, string text)
    {
        EntryCollection9 runs = CreateSingleRun(text);
        LayoutSlot run = runs.Entries[0];
        LayoutItem5 result = new LayoutItem5(text, font, runs, false);
        IRequestBuilder builder = FilterFactory.Create(result, text);
        result.SetItems(new List<AnnotationCollection2>(new[] { builder.Create(text, run) }));
        return result;
    }

    /// <summary>
    /// The copy gets its own layout state and link target, so later edits to the copy leave the
    /// original unchanged. The style info is assigned, not rebuilt.
    /// </summary>
    public static ElementState3 CloneGlyph(ElementState3 glyph)
    {
        ElementState3 copy = new ElementState3(glyph.GetOwner(), glyph.GetIdentifier());
        LevelSettings source = glyph.GetLayoutState();
        LevelSettings target = copy.GetLayoutState();
        target.SetLevel1(source.GetLevel1());
        target.SetLevel2(source.GetLevel2());
        target.SetLevel3(source.GetLevel3());
        target.SetLevel4(source.GetLevel4());
        target.SetLevel5(source.GetLevel5());
        target.SetLevel6(source.GetLevel6());
        target.SetLevel7(source.GetLevel7());
        target.Mode = source.Mode;
        target.Flags = source.Flags;
        target.IsEnabled = source.IsEnabled;
        copy.SetStyleInfo(glyph.GetStyleInfo());
        if (glyph.linkTarget != null)
        {
            copy.linkTarget = new SpanInfo2 { Index = glyph.linkTarget.Index,
                                              Kind = glyph.linkTarget.Kind,
                                              End = glyph.linkTarget.End,
                                              dldi = glyph.linkTarget.dldi,
                                              Start = glyph.linkTarget.Start };
        }

        copy.nestingLevel = glyph.nestingLevel;
        return copy;
    }

    private static EntryCollection9 SegmentText(string text)
    {
        FeatureSet[] codes = LookupResolver2.GetDistinctCodes(text);
        // Bidirectional splitting happens only when the text contains right-to-left characters.
        // All other text becomes a single run.
        return Array.Find(codes, _ => _ == FeatureSet.RightToLeft) == FeatureSet.RightToLeft ?
                   BidiReorderer.CreateParagraph(text) : GlyphShaping.CreateSingleRun(text);
    }

    private static LayoutSlot CreateDefaultRun(string text)
    {
        LayoutSlot slot = new LayoutSlot(0, text.Length,
            Direction2.LeftToRight);
        return slot;
    }

    private static EntryCollection9 CreateSingleRun(string text)
    {
        EntryCollection9 runs = new EntryCollection9();
        LayoutSlot slot = GlyphShaping.CreateDefaultRun(text);
        runs.Entries.Add(slot);
        runs.Owner = slot.byry;
        return runs;
    }
}
