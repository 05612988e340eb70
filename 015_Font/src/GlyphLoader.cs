/*
 * Turns a text string into shaped glyph runs for a TrueType font and holds the helpers that
 * shaping and reporting rely on. CreateGlyphRun builds the runs: when the font has enabled GDEF
 * and GSUB tables it splits the text into segments, and each segment's substring goes to a run
 * factory. LoadGlyphRun then, if the context reports IsEmbedded, walks the context's items and
 * applies substitution lookups and, when enabled, positioning lookups through ApplyLookups. It
 * finishes with GlyphLayoutCalculator. Missing features and lookup errors are dropped when
 * FontEnvironment.Current.Strictness is Tolerant, and rethrown as FontParseException otherwise.
 * The remaining helpers decode packed signed fields, scale font units to a size, add flag-driven
 * adjustments to glyph metrics, copy glyphs and format text reports over a run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Aspose.Font;
using Aspose.Font.Glyphs;
using Aspose.Font.Ttf;

internal static class GlyphLoader
{
    /// <summary>
    /// Extracts a two's-complement field of bitCount bits from a 16-bit word, with offset counted
    /// from the most significant bit. Example: value 0xF000, offset 0, bitCount 4 gives end 4 and
    /// mask 15. Shifting right by 12 leaves 15, whose sign bit 8 is set, so the value is negated to
    /// a magnitude of 1 and returned as -1.
    /// </summary>
    public static sbyte ReadSignedBits(ushort value, int offset, int bitCount)
    {
        int end = offset + bitCount;
        int mask = (int) (System.Math.Pow(2d, (double) bitCount) - 1d);
        // A field that runs past bit 16 is rejected with ArgumentException before any bits are
        // read.
        if (end > 16)
        {
            throw new System.ArgumentException(string.Format(StringDecoder.GetString(1905138925), (object) offset, (object) bitCount));
        }
        sbyte result = 0;
        // A field ending before the last bit is shifted down into the low bits. A field ending
        // exactly at bit 16 already sits there and only needs masking.
        if (end < 16)
        {
            result = (sbyte) (value >> 16 - end);
            result = (sbyte) (result & mask);
        }
        else
        {
            result = (sbyte) (value & mask);
        }
        int signBit = (int) System.Math.Pow(2d, (double) (bitCount - 1));
        // A clear top bit of the field means a non-negative value, which is returned unchanged.
        if ((result & signBit) == 0)
        {
            return result;
        }
        // Negating in two's complement and masking to the field width yields the magnitude, which
        // is then made negative.
        result = (sbyte) (~result + 1);
        result = (sbyte) (result & mask);
        result = (sbyte) (-result);
        return result;
    }

    /// <summary>
    /// Converts font-unit coordinates to the target size by dividing by units per em and
    /// multiplying by size. For example, x of 1024 with 2048 units per em at size 12 gives 6. The
    /// arithmetic is done in double, so a unitsPerEm of zero gives infinity or NaN rather than an
    /// exception.
    /// </summary>
    public static void ScaleCoordinates(double x, double y, uint unitsPerEm, double size, out double scaledX, out double scaledY)
    {
        scaledX = x / unitsPerEm * size;
        scaledY = y / unitsPerEm * size;
    }

    /// <summary>
    /// Applies the same scaling as ScaleCoordinates to a single value. ComputeTotalAdvance uses it
    /// for a whole run.
    /// </summary>
    public static double ScaleRatio(double value, uint unitsPerEm, double size)
    {
        return value / unitsPerEm * size;
    }

    /// <summary>
    /// Returns true when the lookup's flags say to pass over this glyph, judged by its class in the
    /// primary class table. Base, ligature and mark glyphs are passed over when the matching ignore
    /// flag is set. For a mark under a lookup that uses a filtering set, the glyph is passed over
    /// unless the set chosen by GetFallbackId contains it. Without a filtering set, a nonzero mark
    /// attachment type passes over marks whose secondary class differs from it. Every other case
    /// returns false.
    /// </summary>
    public static bool IsGlyphMatch(GlyphId glyphId, GlyphClassHelper classes, TableBase lookup)
    {
        GlyphClassHelper.GlyphClass glyphClass = GlyphClassHelper.FromByte(classes.GetPrimaryTable().GetGlyphIndex(glyphId));
        if (glyphClass == GlyphClassHelper.GlyphClass.Base)
        {
            if (lookup.GetFormat().IgnoresBaseGlyphs())
            {
                return true;
            }
        }
        if (glyphClass == GlyphClassHelper.GlyphClass.Ligature && lookup.GetFormat().IgnoresLigatures())
        {
            return true;
        }
        if (glyphClass == GlyphClassHelper.GlyphClass.Mark)
        {
            if (lookup.GetFormat().IgnoresMarks())
            {
                return true;
            }
            if (lookup.GetFormat().UsesMarkFilteringSet())
            {
                // The set index must fall within the header's mark glyph sets. Otherwise a
                // FontException2 reports the index and the lookup flags.
                if (lookup.GetFallbackId() > classes.GetHeaderTable().GetMarkGlyphSets().Length - 1)
                {
                    throw new FontException2(string.Format(StringDecoder.GetString(1905138998), (object) lookup.GetFallbackId(), (object) lookup.GetFlags()));
                }
                return !classes.GetHeaderTable().GetMarkGlyphSets()[(int) lookup.GetFallbackId()].ContainsGlyph(glyphId);
            }
            else
            {
                if (lookup.GetFormat().GetMarkAttachmentType() != 0)
                {
                    // A mark attachment type can only be checked against the secondary class
                    // table, so a null secondary table raises FontException2.
                    if (classes.GetSecondaryTable() == null)
                    {
                        throw new FontException2(string.Format(StringDecoder.GetString(1905139108), lookup.GetFormat().GetMarkAttachmentType(), lookup.GetFlags()));
                    }
                    return !(classes.GetSecondaryTable().GetGlyphIndex(glyphId) == lookup.GetFormat().GetMarkAttachmentType());
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Tests whether the glyph at index in the context's current item has class value 3 in the GDEF
    /// primary class table. The current item is the one last chosen with SetCurrentIndex.
    /// </summary>
    public static bool IsClassThreeGlyph(FontContext2 context, int index)
    {
        GlyphIndexTable2 classTable = context.GetFont().TtfTables.GetGdefTable().GetPrimaryTable();
        ItemCollection2 items = context.GetCurrentItem();
        return classTable.GetGlyphIndex(items[index].GlyphId()) == 3;
    }

    /// <summary>
    /// Runs the same class-3 test for a glyph id given directly. GetGdefTable must return a table
    /// here, because its result is dereferenced without a check.
    /// </summary>
    public static bool IsClassThreeGlyph(TtfFont font, GlyphId glyphId)
    {
        GlyphIndexTable2 classTable = font.TtfTables.GetGdefTable().GetPrimaryTable();
        return classTable.GetGlyphIndex(glyphId) == 3;
    }

    /// <summary>
    /// Starts x from anchor.GetFlags() and y from anchor.GetUnitsPerEm(). Device deltas are added
    /// only when GetRevision() is 3: x gets a delta from GetMinBounds at the context's first glyph
    /// value, and y gets one from GetMaxBounds at its last glyph value. A zero first or last glyph
    /// value leaves the matching coordinate unchanged.
    /// </summary>
    public static void ComputeAnchorOffsets(FontHeader2 anchor, FontContext2 context, out int x, out int y)
    {
        x = anchor.GetFlags();
        y = anchor.GetUnitsPerEm();
        if (anchor.GetRevision() == 3)
        {
            if (context.GetFirstGlyph() != 0)
            {
                x = x + anchor.GetMinBounds().GetDelta(context.GetFirstGlyph());
            }
            if (context.GetLastGlyph() != 0)
            {
                y = y + anchor.GetMaxBounds().GetDelta(context.GetLastGlyph());
            }
        }
    }

    /// <summary>
    /// Bits of record.GetId() choose which adjustments are added to the glyph metrics. Bits 1, 2, 4
    /// and 8 add width, height, depth and weight to levels D to G. Bits 16 to 128 add deltas read
    /// at the context's first or last glyph value, and each is skipped when that value is zero.
    /// Example: an id of 17 adds the width and then the primary delta, both to level D. The
    /// adjustments add to the existing values, so applying the same record twice doubles its
    /// effect.
    /// </summary>
    public static void ApplyRecordFlags(HintHeader record, MetricsHolder metrics, FontContext2 context)
    {
        if ((record.GetId() & 1) != 0)
        {
            metrics.SetLevelD(metrics.GetLevelD() + record.GetWidth());
        }
        if ((record.GetId() & 2) != 0)
        {
            metrics.SetLevelE(metrics.GetLevelE() + record.GetHeight());
        }
        if ((record.GetId() & 4) != 0)
        {
            metrics.SetLevelF(metrics.GetLevelF() + record.GetDepth());
        }
        if ((record.GetId() & 8) != 0)
        {
            metrics.SetLevelG(metrics.GetLevelG() + record.GetWeight());
        }
        if ((record.GetId() & 16) != 0 && context.GetFirstGlyph() != 0)
        {
            metrics.SetLevelD(metrics.GetLevelD() + record.GetPrimary().GetDelta(context.GetFirstGlyph()));
        }
        if ((record.GetId() & 32) != 0 && context.GetLastGlyph() != 0)
        {
            metrics.SetLevelE(metrics.GetLevelE() + record.GetSecondary().GetDelta(context.GetLastGlyph()));
        }
        if ((record.GetId() & 64) != 0 && context.GetFirstGlyph() != 0)
        {
            metrics.SetLevelF(metrics.GetLevelF() + record.GetTertiary().GetDelta(context.GetFirstGlyph()));
        }
        if ((record.GetId() & 128) != 0 && context.GetLastGlyph() != 0)
        {
            metrics.SetLevelG(metrics.GetLevelG() + record.GetQuaternary().GetDelta(context.GetLastGlyph()));
        }
    }

    /// <summary>
    /// Creates the item's link record on first use, then overwrites its target index and alignment
    /// mode. Any earlier placement for the item is replaced, and the link's other fields are kept.
    /// </summary>
    public static void SetGlyphPlacement(ItemCollection2 items, int index, int target, AlignmentMode mode)
    {
        if (items[index].link == null)
        {
            items[index].link = new ChunkRecord();
        }
        items[index].link.index = target;
        items[index].link.kind = mode;
    }

    /// <summary>
    /// Sums the level A values of items in the half-open range from start up to end. Both bounds
    /// must be valid item indexes: with 5 items, (0, 4) sums items 0 to 3, while (0, 5) returns 0.
    /// An empty or reversed range also returns 0.
    /// </summary>
    public static int SumAdvances(ItemCollection2 items, int start, int end)
    {
        if (start < 0 || end < 0 || start >= items.ItemCount() || end >= items.ItemCount())
        {
            return 0;
        }
        if (start >= end)
        {
            return 0;
        }
        int sum = 0;
        int i = start;
        while (i < end)
        {
            sum += items[i].GlyphData().GetLevelA();
            i++;
        }
        return sum;
    }

    /// <summary>
    /// Formats the item's glyph id and its metric fields with a decoded format string.
    /// FormatGlyphEntry wraps this text for each glyph of a run.
    /// </summary>
    public static string DescribeGlyph(ItemCollection2 items, int index)
    {
        MetricsHolder metrics = items[index].GlyphData();
        return string.Format(StringDecoder.GetString(1905139254), new object[] { items[index].GlyphId(), metrics.GetLevelA(), metrics.GetLevelB(), metrics.GetLevelC(), metrics.GetLevelD(), metrics.GetLevelE(), metrics.GetLevelF(), metrics.GetLevelG(), metrics.PublicCountA, metrics.PublicCountB, metrics.PublicFlag });
    }

    /// <summary>
    /// Builds a text report of a run. The report holds the source substring covered by the run's
    /// owner, the total advance, the glyph ids and the per-glyph entries, plus the filter pair when
    /// a filter is set.
    /// </summary>
    public static string FormatRunReport(ItemCollection2 run, Aspose.Font.Font font, double size)
    {
        // The substring takes the owner's Start and Length against the context name, so it throws
        // if that range runs past the end of the name.
        string range = string.Format(StringDecoder.GetString(1905139425), (object) run.GetContext().GetName().Substring(run.GetOwner().Start, run.GetOwner().Length), (object) run.GetOwner().Start, (object) run.GetOwner().Length);
        // The advance is computed only for a nonzero size; a size of zero prints a fixed
        // placeholder instead.
        string advance = size != 0d ? ComputeTotalAdvance(run, font.Metrics.UnitsPerEM, size).ToString() : StringDecoder.GetString(1905139490);
        string report = string.Format(StringDecoder.GetString(1905139514), new object[]
        {
            run.GetMetrics(),
            run.GetFlags(),
            advance,
            string.Join(StringDecoder.GetString(1905218009), run.GetItems().Select(glyph => glyph.GlyphId().ToString()).ToArray()),
            string.Join(StringDecoder.GetString(1905218009), run.GetItems().Select((glyph, index) => FormatGlyphEntry(run, glyph, index)).ToArray()),
            range
        });
        // The filter's key and value are appended only when a filter exists.
        if (run.GetFilter() != null)
        {
            report += string.Format(StringDecoder.GetString(1905139590), run.GetFilter().Key, run.GetFilter().Value);
        }
        return report;
    }

    /// <summary>
    /// The link's chunk start and length appear only when the glyph has a link. Otherwise the same
    /// placeholder string stands in for both.
    /// </summary>
    private static string FormatGlyphEntry(ItemCollection2 run, GlyphInfo glyph, int index)
    {
        string start = glyph.link == null ? StringDecoder.GetString(1905138876) : glyph.link.chunkStart.ToString();
        string length = glyph.link == null ? StringDecoder.GetString(1905138876) : glyph.link.chunkLength.ToString();
        return string.Format(StringDecoder.GetString(1905138891), DescribeGlyph(run, index), start, length);
    }

    /// <summary>
    /// Joins the ids of the run's glyphs with the shared separator and places the result in a
    /// decoded format string.
    /// </summary>
    public static string JoinGlyphNames(ItemCollection2 run)
    {
        string format = StringDecoder.GetString(1905139653);
        string separator = StringDecoder.GetString(1905218009);
        IEnumerable<GlyphInfo> items = run.GetItems();
        return string.Format(format, string.Join(separator, items.Select(glyph => glyph.GlyphId().ToString()).ToArray()));
    }

    /// <summary>
    /// Adds up level A for all glyphs in the run, then scales the total once. Example: advances of
    /// 500 and 600 with 1000 units per em at size 10 give 1100 / 1000 * 10 = 11.
    /// </summary>
    public static double ComputeTotalAdvance(ItemCollection2 run, uint unitsPerEm, double size)
    {
        int total = 0;
        foreach (GlyphInfo glyph in run.GetItems())
        {
            total += glyph.GlyphData().GetLevelA();
        }
        return ScaleRatio(total, unitsPerEm, size);
    }

    /// <summary>
    /// Returns true only for a TtfFont that has a GDEF table together with a GSUB or GPOS table;
    /// any other font type returns false. Unlike CreateGlyphRun, this method does not check whether
    /// the tables are enabled.
    /// </summary>
    public static bool HasOpenTypeLayout(Aspose.Font.Font font)
    {
        TtfFont ttf = font as TtfFont;
        if (ttf == null)
        {
            return false;
        }
        return ttf.TtfTables.GetGdefTable() != null && (ttf.TtfTables.GetGsubTable() != null || ttf.TtfTables.GetGposTable() != null);
    }

    /// <summary>
    /// Builds the runs and, when the context is embedded, visits each item in order.
    /// SetCurrentIndex must come first in each pass, because ApplyLookups and the lookup visitors
    /// read GetCurrentItem. Substitution runs before positioning on the same context, so
    /// positioning acts on the substituted glyphs.
    /// </summary>
    public static FontContext2 LoadGlyphRun(TtfFont font, string text)
    {
        FontContext2 context = CreateGlyphRun(font, text);
        if (context.IsEmbedded())
        {
            // Positioning needs a GPOS table that exists and is enabled. This check is made once
            // for all items.
            bool applyPositioning = font.TtfTables.GetGposTable() != null && font.TtfTables.GetGposTable().IsEnabled();
            for (int i = 0; i < context.GetItems().Length; i++)
            {
                context.SetCurrentIndex(i);
                // Items without a valid name get no lookups, but they still go through the width
                // calculation below.
                if (context.GetCurrentItem().HasValidName())
                {
                    ApplyLookups(font, context, CMapTable.GSUB);
                    if (applyPositioning)
                    {
                        ApplyLookups(font, context, CMapTable.GPOS);
                    }
                }
            }
        }
        // Widths are always set here, while ResolveLayout runs only for a bound context.
        GlyphLayoutCalculator calculator = new GlyphLayoutCalculator(context);
        calculator.SetGlyphWidths();
        if (context.IsBound())
        {
            calculator.ResolveLayout();
        }
        return context;
    }

    /// <summary>
    /// Follows the same flow as the two-argument overload. When substitutionOnly is true,
    /// positioning lookups are skipped and the method returns right after substitution, so it sets
    /// no widths or layout.
    /// </summary>
    public static FontContext2 LoadGlyphRun(TtfFont font, string text, bool substitutionOnly)
    {
        FontContext2 context = CreateGlyphRun(font, text);
        if (context.IsEmbedded())
        {
            bool applyPositioning = font.TtfTables.GetGposTable() != null && font.TtfTables.GetGposTable().IsEnabled();
            for (int i = 0; i < context.GetItems().Length; i++)
            {
                context.SetCurrentIndex(i);
                if (context.GetCurrentItem().HasValidName())
                {
                    ApplyLookups(font, context, CMapTable.GSUB);
                    if (applyPositioning && !substitutionOnly)
                    {
                        ApplyLookups(font, context, CMapTable.GPOS);
                    }
                }
            }
        }
        if (substitutionOnly)
        {
            return context;
        }
        GlyphLayoutCalculator calculator = new GlyphLayoutCalculator(context);
        calculator.SetGlyphWidths();
        if (context.IsBound())
        {
            calculator.ResolveLayout();
        }
        return context;
    }

    /// <summary>
    /// Applies the feature named by the current item's title, taken from the GSUB or GPOS table
    /// according to tableKind. The matching table must exist, since it is read without a null
    /// check.
    /// </summary>
    private static void ApplyLookups(TtfFont font, FontContext2 context, CMapTable tableKind)
    {
        UshortListTable lookupList;
        CharacterMapper mapper = new CharacterMapper(font, context);
        FeatureEntry feature = tableKind == CMapTable.GSUB ? font.TtfTables.GetGsubTable().GetFeatures()[context.GetCurrentItem().GetTitle()] : font.TtfTables.GetGposTable().GetFeatures()[context.GetCurrentItem().GetTitle()];
        // A missing feature is ignored under tolerant strictness and raises FeatureNotFound under
        // any other setting.
        if (feature == null)
        {
            if (FontEnvironment.Current.Strictness == FontEnvironment.ParsingStrictness.Tolerant)
            {
                return;
            }
            throw ExceptionFactory.CreateException(typeof(FontParseException), MessageFormatter.Format(ErrorCatalog.FeatureNotFound, new object[] { context.GetCurrentItem().GetTitle() }));
        }
        lookupList = feature.GetLookupList();
        // A lookup list format other than 65535 is passed directly to the visitor as a single
        // lookup index. A format of 65535 instead makes the method enumerate lookups for the
        // item's mode through GlyphShaper.EnumerateLookups.
        if (lookupList.GetFormat() != 65535)
        {
            try
            {
                mapper.SelectMap(tableKind).ApplyLookup(lookupList.GetFormat(), context);
            }
            catch (FontParseException parseError)
            {
                // Under tolerant strictness the error is dropped and shaping goes on. Otherwise it
                // is rewrapped with the table kind and the state name.
                if (FontEnvironment.Current.Strictness != FontEnvironment.ParsingStrictness.Tolerant)
                {
                    ThrowLookupError(context, tableKind, parseError);
                }
            }
            catch (System.Exception error)
            {
                if (FontEnvironment.Current.Strictness != FontEnvironment.ParsingStrictness.Tolerant)
                {
                    ThrowLookupError(context, tableKind, error);
                }
            }
        }
        else
        {
            GlyphVisitorBase visitor = mapper.SelectMap(tableKind);
            TagEntryCollection lookups = tableKind == CMapTable.GSUB ? font.TtfTables.GetGsubTable().GetLookups() : font.TtfTables.GetGposTable().GetLookups();
            foreach (ushort lookupIndex in GlyphShaper.EnumerateLookups(tableKind, context.GetCurrentItem().GetMode(), lookupList, lookups))
            {
                try
                {
                    visitor.ApplyLookup(lookupIndex, context);
                }
                catch (FontParseException parseError)
                {
                    // Because errors are caught inside the loop, a failing lookup in tolerant mode
                    // does not stop the lookups after it.
                    if (FontEnvironment.Current.Strictness != FontEnvironment.ParsingStrictness.Tolerant)
                    {
                        ThrowLookupError(context, tableKind, parseError);
                    }
                }
                catch (System.Exception error)
                {
                    if (FontEnvironment.Current.Strictness != FontEnvironment.ParsingStrictness.Tolerant)
                    {
                        ThrowLookupError(context, tableKind, error);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Always throws a FontParseException that names the table kind and the context state's name,
    /// or an empty name when there is no state, and that wraps the inner exception.
    /// </summary>
    private static void ThrowLookupError(FontContext2 context, CMapTable tableKind, System.Exception inner)
    {
        string name = context.GetState() != null ? context.GetState().GetName() : string.Empty;
        throw ExceptionFactory.CreateException(typeof(FontParseException), MessageFormatter.Format(ErrorCatalog.LookupFailed, new object[] { tableKind, name }), inner);
    }

    /// <summary>
    /// Segmented shaping needs both GDEF and GSUB to be present and enabled. Otherwise the whole
    /// text becomes one left-to-right run with layout turned off.
    /// </summary>
    public static FontContext2 CreateGlyphRun(TtfFont font, string text)
    {
        FontContext2 context;
        bool hasLayout = font.TtfTables.GetGdefTable() != null && font.TtfTables.GetGdefTable().IsEnabled() && font.TtfTables.GetGsubTable() != null && font.TtfTables.GetGsubTable().IsEnabled();
        if (!hasLayout)
        {
            return CreateSingleRun(font, text);
        }
        FontOwner owner = SplitIntoSegments(text);
        context = new FontContext2(text, font, owner, hasLayout);
        System.Collections.Generic.List<ItemCollection2> runs = new System.Collections.Generic.List<ItemCollection2>();
        string segmentText;
        IRunFactory factory;
        // One run is created per segment, in the owner's segment order, each from its own
        // substring and factory. The list passed to SetItems is therefore aligned with
        // owner.Segments.
        foreach (FontDescriptor2 segment in owner.Segments)
        {
            segmentText = context.GetName().Substring(segment.Start, segment.Length);
            factory = RunFactoryLookup.CreateLookup(context, segmentText);
            runs.Add(factory.CreateRun(segmentText, segment));
        }
        context.SetItems(runs);
        return context;
    }

    /// <summary>
    /// Treats the whole text as segment 0 and builds one run for it, with layout disabled in the
    /// context.
    /// </summary>
    private static FontContext2 CreateSingleRun(TtfFont font, string text)
    {
        FontOwner owner = CreateSingleSegment(text);
        FontDescriptor2 segment = owner.Segments[0];
        FontContext2 context = new FontContext2(text, font, owner, false);
        IRunFactory factory = RunFactoryLookup.CreateLookup(context, text);
        context.SetItems(new System.Collections.Generic.List<ItemCollection2>(new ItemCollection2[] { factory.CreateRun(text, segment) }));
        return context;
    }

    /// <summary>
    /// Copies the glyph id, cache key, metric fields, font file and linkIndex. The link is rebuilt
    /// as a new ChunkRecord rather than shared with the source glyph.
    /// </summary>
    public static GlyphInfo CloneGlyph(GlyphInfo glyph)
    {
        GlyphInfo copy = new GlyphInfo(glyph.GlyphId(), glyph.CacheKey());
        MetricsHolder source = glyph.GlyphData();
        MetricsHolder target = copy.GlyphData();
        target.SetLevelA(source.GetLevelA());
        target.SetLevelB(source.GetLevelB());
        target.SetLevelC(source.GetLevelC());
        target.SetLevelD(source.GetLevelD());
        target.SetLevelE(source.GetLevelE());
        target.SetLevelF(source.GetLevelF());
        target.SetLevelG(source.GetLevelG());
        target.PublicCountA = source.PublicCountA;
        target.PublicCountB = source.PublicCountB;
        target.PublicFlag = source.PublicFlag;
        copy.SetFontFile(glyph.FontFile());
        if (glyph.link != null)
        {
            copy.link = new ChunkRecord()
            {
                index = glyph.link.index,
                chunkLength = glyph.link.chunkLength,
                chunkEnd = glyph.link.chunkEnd,
                chunkStart = glyph.link.chunkStart
            };
        }
        copy.linkIndex = glyph.linkIndex;
        return copy;
    }

    /// <summary>
    /// Text whose content modes from GetCharsetsOfText include Complex goes to SingleSegmentParser.
    /// Any other text stays a single left-to-right segment.
    /// </summary>
    private static FontOwner SplitIntoSegments(string text)
    {
        ContentMode[] modes = FontFeatureResolver.GetCharsetsOfText(text);
        if (System.Array.Find(modes, mode => mode == ContentMode.Complex) == ContentMode.Complex)
        {
            return SingleSegmentParser.Parse(text);
        }
        return CreateSingleSegment(text);
    }

    private static FontDescriptor2 CreateLeftToRightDescriptor(string text)
    {
        return new FontDescriptor2(0, text.Length, TextDirection.LeftToRight);
    }

    /// <summary>
    /// The owner's direction is taken from its one segment, which is left to right.
    /// </summary>
    private static FontOwner CreateSingleSegment(string text)
    {
        FontOwner owner = new FontOwner();
        FontDescriptor2 segment = CreateLeftToRightDescriptor(text);
        owner.Segments.Add(segment);
        owner.Direction = segment.Direction;
        return owner;
    }
}
