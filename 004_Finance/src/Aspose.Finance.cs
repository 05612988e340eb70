/*
 * Groups several independent helpers used while reading and formatting financial documents. Two
 * validators check XBRL definition and reference arcs and report problems through the AddError
 * method they inherit. SegmentWriter and ColorParser support number-format handling: ColorParser
 * reads one bracketed color or locale section, and SegmentWriter records parsed pattern segments
 * and position marks in groups as output text grows. RenderSettings, PropertyEntry, CellLabels and
 * ComparisonKey hold option, property and label data. NativeCrypto wraps Windows CNG calls behind
 * safe handles, and XmlHelper loads XML strings without resolving external resources.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Security;
using System.Text;
using System.Xml;
using Microsoft.Win32.SafeHandles;

/// <summary>
/// Checks one definition arc against the document it came from. Both ends must resolve to locators,
/// and for the arcrole held in XbrlNames2.XbrlToken06 the concepts at the two ends must agree in
/// schema type, period type and balance type. Errors go through the inherited AddError, so callers
/// read them from the adapter after ValidateLocators returns.
/// </summary>
internal sealed class DefinitionArcValidator : XbrlDocumentAdapter
{
    /// <summary>
    /// The arc under test; either constructor sets it once and nothing here replaces it.
    /// </summary>
    private Aspose.Finance.Xbrl.DefinitionArc definitionArc;

    /// <summary>
    /// The two constructors differ only in which document kind the base adapter wraps, and the
    /// concept lookups in ValidateLocators go through that base.
    /// </summary>
    public DefinitionArcValidator(Aspose.Finance.Xbrl.XbrlInstance instance, Aspose.Finance.Xbrl.DefinitionArc arc) : 
            base(instance)
    {
        this.definitionArc = arc;
    }

    public DefinitionArcValidator(Aspose.Finance.Xbrl.Inline.InlineXbrlDocument document, Aspose.Finance.Xbrl.DefinitionArc arc
            ) : 
            base(document)
    {
        this.definitionArc = arc;
    }

    internal void ValidateLocators()
    {
        string[] fromParts;
        string[] toParts;
        string fromMessage;
        string toMessage;
        Aspose.Finance.Xbrl.Validator.ValidationError fromError;
        Aspose.Finance.Xbrl.Validator.ValidationError toError;
        Aspose.Finance.Xbrl.Validator.ValidationError typeError;
        string typeMessage;
        string periodMessage;
        string balanceMessage;
        Aspose.Finance.Xbrl.Validator.ValidationError periodError;
        Aspose.Finance.Xbrl.Validator.ValidationError balanceError;
        List<Aspose.Finance.Xbrl.LocatorElement> fromLocs;
        List<Aspose.Finance.Xbrl.LocatorElement> toLocs;
        bool mismatchFound;
        Aspose.Finance.Xbrl.Concept fromConcept;
        Aspose.Finance.Xbrl.Concept toConcept;
        // The from-end and to-end checks are independent, so an arc missing both ends gets two
        // errors and neither check stops the method; a null list counts the same as an empty one.
        fromLocs = this.definitionArc.GetFromLocs();
        if (fromLocs == null || fromLocs.Count == 0)
        {
            fromParts = new string[5];
            fromParts[0] = StringTable2.fmp(1901470263);
            fromParts[1] = this.definitionArc.From;
            fromParts[2] = StringTable2.fmp(1901471176);
            fromParts[3] = this.definitionArc.To;
            fromParts[4] = StringTable2.fmp(1901471221);
            // The message joins a shared prefix, the arc's From label, a separator, the To label
            // and a closing fragment; only that last fragment and the error code distinguish the
            // from and to cases.
            fromMessage = string.Concat(fromParts);
            fromError = new Aspose.Finance.Xbrl.Validator.ArcValidationError(Aspose.Finance.Xbrl.Validator.ValidationErrorCode.DefinitionArcFromNotFound, fromMessage, this.definitionArc);
            this.AddError(fromError);
        }
        toLocs = this.definitionArc.GetToLocs();
        if (toLocs == null || toLocs.Count == 0)
        {
            toParts = new string[5];
            toParts[0] = StringTable2.fmp(1901470263);
            toParts[1] = this.definitionArc.From;
            toParts[2] = StringTable2.fmp(1901471176);
            toParts[3] = this.definitionArc.To;
            toParts[4] = StringTable2.fmp(1901471121);
            toMessage = string.Concat(toParts);
            toError = new Aspose.Finance.Xbrl.Validator.ArcValidationError(Aspose.Finance.Xbrl.Validator.ValidationErrorCode.DefinitionArcToNotFound, toMessage, this.definitionArc);
            this.AddError(toError);
        }
        // Concept comparison runs only for this one arcrole and only when both locator lists are
        // non-empty, so an arc that already failed a resolution check gets no type errors.
        if (this.definitionArc.Arcrole.Equals(XbrlNames2.XbrlToken06))
        {
            if (fromLocs != null && fromLocs.Count > 0 && toLocs != null && toLocs.Count > 0)
            {
                // Every from-locator is paired with every to-locator, so 2 from and 3 to locators
                // allow up to 6 concept comparisons.
                foreach (Aspose.Finance.Xbrl.LocatorElement fromLoc in fromLocs)
                {
                    // Reset for each from-locator and set when any of the three checks fails for
                    // the current pair.
                    mismatchFound = false;
                    foreach (Aspose.Finance.Xbrl.LocatorElement toLoc in toLocs)
                    {
                        // A null locator or one without a fragment id makes the pair count as
                        // matching; no error is raised for it.
                        if (fromLoc != null && toLoc != null && !string.IsNullOrEmpty(fromLoc.GetFragmentId()) && !string.IsNullOrEmpty(toLoc.GetFragmentId()))
                        {
                            // A locator whose href base and fragment id find no concept also skips
                            // the pair without an error.
                            fromConcept = this.FindConceptByQualifiedName(fromLoc.GetHrefBase(), fromLoc.GetFragmentId());
                            toConcept = this.FindConceptByQualifiedName(toLoc.GetHrefBase(), toLoc.GetFragmentId());
                            if (fromConcept != null && toConcept != null)
                            {
                                // One pair can fail all three checks, so it can add up to three
                                // errors before the loops stop.
                                if (fromConcept.GetSchemaTypeName() != toConcept.GetSchemaTypeName())
                                {
                                    typeMessage = string.Concat(new string[]
                                    {
                                        StringTable2.fmp(1901470160),
                                        this.definitionArc.From,
                                        StringTable2.fmp(1901471176),
                                        this.definitionArc.To,
                                        StringTable2.fmp(1901470203)
                                    });
                                    typeError = new Aspose.Finance.Xbrl.Validator.ArcValidationError(Aspose.Finance.Xbrl.Validator.ValidationErrorCode.EssenceAliasDefinitionArcDifferentType, typeMessage, this.definitionArc);
                                    this.AddError(typeError);
                                    mismatchFound = true;
                                }
                                if (fromConcept.PeriodType != toConcept.PeriodType)
                                {
                                    periodMessage = string.Concat(new string[]
                                    {
                                        StringTable2.fmp(1901470160),
                                        this.definitionArc.From,
                                        StringTable2.fmp(1901471176),
                                        this.definitionArc.To,
                                        StringTable2.fmp(1901470103)
                                    });
                                    periodError = new Aspose.Finance.Xbrl.Validator.ArcValidationError(Aspose.Finance.Xbrl.Validator.ValidationErrorCode.EssenceAliasDefinitionArcDifferentPeriodType, periodMessage, this.definitionArc);
                                    this.AddError(periodError);
                                    mismatchFound = true;
                                }
                                if (fromConcept.BalanceType != toConcept.BalanceType)
                                {
                                    balanceMessage = string.Concat(new string[]
                                    {
                                        StringTable2.fmp(1901470160),
                                        this.definitionArc.From,
                                        StringTable2.fmp(1901471176),
                                        this.definitionArc.To,
                                        StringTable2.fmp(1901470137)
                                    });
                                    balanceError = new Aspose.Finance.Xbrl.Validator.ArcValidationError(Aspose.Finance.Xbrl.Validator.ValidationErrorCode.EssenceAliasDefinitionArcDifferentBalance, balanceMessage, this.definitionArc);
                                    this.AddError(balanceError);
                                    mismatchFound = true;
                                }
                                // The first mismatching pair ends both loops. For example, if
                                // (A,X) matches and (A,Y) differs in period and balance type, two
                                // errors are added and no later pair is examined.
                                if (mismatchFound)
                                {
                                    break;
                                }
                            }
                        }
                    }
                    if (mismatchFound)
                    {
                        break;
                    }
                }
            }
        }
        return;
    }

}
/// <summary>
/// Immutable wrapper around one int offset, set only through the constructor.
/// </summary>
[TagAttribute]
internal struct OffsetHolder
{
    public readonly int Offset;

    public OffsetHolder(int offset)
    {
        this.Offset = offset;
        return;
    }

}
/// <summary>
/// Collects pattern segments and position marks into groups as text is written to a caller-owned
/// output buffer. Callers append raw text to the pending buffer and call FlushPending to turn it
/// into a FormatPattern. MarkPosition records marks, and CloseGroup seals the group relative to a
/// reference position. The Get methods then export the per-group data as arrays; both
/// StringBuilders are the caller's and are shared, not copied.
/// </summary>
internal sealed class SegmentWriter
{
    private ColorParser colorParser;
    /// <summary>
    /// Sum of the pattern lengths of all closed groups.
    /// </summary>
    private int committedLength;
    /// <summary>
    /// Pattern length gathered since the last CloseGroup; it moves into committedLength and lengths
    /// when the group closes.
    /// </summary>
    private int pendingLength;
    /// <summary>
    /// Output length when the previous group closed; CloseGroup uses it to spot a segment flushed
    /// exactly at the start of a backward group.
    /// </summary>
    private int lastGroupEnd;
    private StringBuilder pendingText;
    private StringBuilder outputText;
    /// <summary>
    /// segmentGroups, offsetGroups, lengths, flags, countIndexes and indexLists each get one entry
    /// per CloseGroup, so index i in each refers to the same group. segmentGroups and offsetGroups
    /// hold null for a group with no flushed patterns.
    /// </summary>
    private ArrayList segmentGroups = new ArrayList();
    private ArrayList offsetGroups = new ArrayList();
    private ArrayList lengths = new ArrayList();
    private ArrayList flags = new ArrayList();
    /// <summary>
    /// Parallel to pendingPositions: each flushed pattern and the output length at the moment it
    /// was flushed.
    /// </summary>
    private ArrayList pendingSegments = new ArrayList();
    private ArrayList pendingPositions = new ArrayList();
    /// <summary>
    /// Size of segmentCounts at each close, which marks where each group's offsets end in that flat
    /// list.
    /// </summary>
    private ArrayList countIndexes = new ArrayList();
    /// <summary>
    /// Flat list of every offset reported by flushed patterns, across all groups.
    /// </summary>
    private ArrayList segmentCounts = new ArrayList();
    private ArrayList indexLists = new ArrayList();
    /// <summary>
    /// Marks for the open group: non-negative values are forward marks, and negative values encode
    /// backward marks as -length-1.
    /// </summary>
    private ArrayList pendingMarks = new ArrayList();

    internal SegmentWriter(ColorParser colorParser, StringBuilder pendingText, StringBuilder outputText)
    {
        this.colorParser = colorParser;
        this.pendingText = pendingText;
        this.outputText = outputText;
        return;
    }

    /// <summary>
    /// Parses the whole pending text as one FormatPattern and records it with the current output
    /// length. An empty buffer returns at once, so two calls in a row never create an empty
    /// pattern.
    /// </summary>
    internal void FlushPending()
    {
        if (this.pendingText.Length < 1)
        {
            return;
        }
        FormatPattern pattern;
        pattern = new FormatPattern(this.colorParser, this.pendingText.ToString());
        // The builder is shared with the caller, so it is emptied here to make the next flush
        // start from new text only.
        this.pendingText.Length = 0;
        this.pendingLength = this.pendingLength + pattern.GetTotalLength();
        if (pattern.GetOffsets() != null)
        {
            foreach (int offset in pattern.GetOffsets())
            {
                this.segmentCounts.Add(offset);
            }
        }
        this.pendingSegments.Add(pattern);
        this.pendingPositions.Add(this.outputText.Length);
        return;
    }

    /// <summary>
    /// Seals the open group. Each pending segment's recorded output position becomes a distance
    /// from the reference position: with position 50 and a segment flushed at 30, backward gives
    /// 20; with a segment at 60, forward gives 10. Marks are converted the same way.
    /// </summary>
    internal void CloseGroup(bool backward, int position)
    {
        int mark;
        int[] distances;
        int i;
        int j;
        // Flushing first makes any text still pending part of this group rather than the next one.
        this.FlushPending();
        this.flags.Add(backward);
        this.lengths.Add(this.pendingLength);
        this.committedLength = this.committedLength + this.pendingLength;
        this.pendingLength = 0;
        this.countIndexes.Add(this.segmentCounts.Count);
        if (this.pendingSegments.Count > 0)
        {
            FormatPattern[] patterns;
            patterns = new FormatPattern[this.pendingSegments.Count];
            distances = new int[patterns.Length];
            i = 0;
            while (i < patterns.Length)
            {
                patterns[i] = (FormatPattern)this.pendingSegments[i];
                distances[i] = backward ? (position - (int)this.pendingPositions[i]) : ((int)this.pendingPositions[i] - position);
                i++;
            }
            // A segment lying at the group's outer boundary gets int.MaxValue instead of its
            // distance. Backward, that is the first segment at the previous group's end: with
            // lastGroupEnd 30 and position 50, a segment at 30 gives 20 == 50-30. Forward, it is
            // the last segment at the current output end.
            if (backward)
            {
                if (distances[0] == position - this.lastGroupEnd)
                {
                    distances[0] = int.MaxValue;
                }
            }
            else if (distances[(distances.Length - 1)] == this.outputText.Length - position)
            {
                distances[(distances.Length - 1)] = int.MaxValue;
            }
            this.segmentGroups.Add(patterns);
            this.offsetGroups.Add(distances);
            this.pendingSegments.Clear();
            this.pendingPositions.Clear();
        }
        else
        {
            this.segmentGroups.Add(null);
            this.offsetGroups.Add(null);
        }
        // Each mark becomes a distance from position with its sign kept. Backward subtracts one
        // more than forward: position 10 and mark 4 give 10-4-1 = 5 backward, and mark 15 forward
        // gives 15-10 = 5.
        if (this.pendingMarks.Count > 0)
        {
            int[] marks;
            marks = new int[this.pendingMarks.Count];
            j = 0;
            while (j < marks.Length)
            {
                mark = (int)this.pendingMarks[j];
                // A negative mark is decoded, converted and re-encoded, so it stays negative:
                // stored -5 decodes to 4, becomes 5 backward from position 10, and is stored as
                // -6.
                if (mark < 0)
                {
                    mark = -mark - 1;
                    mark = backward ? (position - mark - 1) : (mark - position);
                    mark = -mark - 1;
                }
                else
                {
                    mark = backward ? (position - mark - 1) : (mark - position);
                }
                marks[j] = mark;
                j++;
            }
            this.pendingMarks.Clear();
            this.indexLists.Add(marks);
        }
        else
        {
            this.indexLists.Add(null);
        }
        // Later backward groups compare against this to detect a segment sitting at their start.
        this.lastGroupEnd = this.outputText.Length;
        return;
    }

    /// <summary>
    /// A forward mark stores the output length as is; otherwise -length-1 is stored, so length 0
    /// becomes -1 and the sign alone carries the direction, e.g. length 7 becomes -8.
    /// </summary>
    internal void MarkPosition(bool forward)
    {
        if (forward)
        {
            this.pendingMarks.Add(this.outputText.Length);
        }
        else
        {
            this.pendingMarks.Add(-this.outputText.Length - 1);
        }
        return;
    }

    /// <summary>
    /// Returns the shared pending buffer; text appended to it is picked up by the next FlushPending
    /// or CloseGroup.
    /// </summary>
    internal StringBuilder GetPendingText()
    {
        return this.pendingText;
    }

    internal StringBuilder GetOutputText()
    {
        return this.outputText;
    }

    /// <summary>
    /// Total pattern length of closed groups only; text still pending or in an open group is not
    /// counted.
    /// </summary>
    internal int GetCommittedLength()
    {
        return this.committedLength;
    }

    /// <summary>
    /// Returns null until a group has been closed; otherwise one slot per group, with null for a
    /// group that had no patterns. The slots are the stored arrays themselves.
    /// </summary>
    internal FormatPattern[][] GetSegments()
    {
        FormatPattern[][] result;
        int i;
        if (this.segmentGroups.Count > 0)
        {
            result = new FormatPattern[this.segmentGroups.Count][];
            i = 0;
            while (i < result.Length)
            {
                if (this.segmentGroups[i] != null)
                {
                    result[i] = (FormatPattern[])this.segmentGroups[i];
                }
                i++;
            }
            return result;
        }
        return null;
    }

    /// <summary>
    /// Sized by offsetGroups but gated on segmentGroups; CloseGroup always adds to both together,
    /// so the two counts agree.
    /// </summary>
    internal int[][] GetOffsets()
    {
        int[][] result;
        int i;
        if (this.segmentGroups.Count > 0)
        {
            result = new int[this.offsetGroups.Count][];
            i = 0;
            while (i < result.Length)
            {
                if (this.offsetGroups[i] != null)
                {
                    result[i] = (int[])this.offsetGroups[i];
                }
                i++;
            }
            return result;
        }
        return null;
    }

    /// <summary>
    /// Each group's total pattern length, in close order, or null before the first close.
    /// </summary>
    internal int[] GetLengths()
    {
        int[] result;
        int i;
        if (this.segmentGroups.Count > 0)
        {
            result = new int[this.lengths.Count];
            i = 0;
            while (i < result.Length)
            {
                result[i] = (int)this.lengths[i];
                i++;
            }
            return result;
        }
        return null;
    }

    /// <summary>
    /// The backward flag each group was closed with, in close order, or null before the first
    /// close.
    /// </summary>
    internal bool[] GetFlags()
    {
        bool[] result;
        int i;
        if (this.segmentGroups.Count > 0)
        {
            result = new bool[this.flags.Count];
            i = 0;
            while (i < result.Length)
            {
                result[i] = (bool)this.flags[i];
                i++;
            }
            return result;
        }
        return null;
    }

    /// <summary>
    /// Returns null when no pattern has reported offsets, even if groups were closed.
    /// </summary>
    internal int[] GetSegmentCounts()
    {
        int[] result;
        int i;
        if (this.segmentCounts.Count > 0)
        {
            result = new int[this.segmentCounts.Count];
            i = 0;
            while (i < result.Length)
            {
                result[i] = (int)this.segmentCounts[i];
                i++;
            }
            return result;
        }
        return null;
    }

    /// <summary>
    /// Gated on segmentCounts like GetSegmentCounts, so both are null together. Entry i is the
    /// running offset count after group i; groups adding 2 and then 3 offsets give [2, 5].
    /// </summary>
    internal int[] GetCountIndexes()
    {
        int[] result;
        int i;
        if (this.segmentCounts.Count > 0)
        {
            result = new int[this.countIndexes.Count];
            i = 0;
            while (i < result.Length)
            {
                result[i] = (int)this.countIndexes[i];
                i++;
            }
            return result;
        }
        return null;
    }

    /// <summary>
    /// One entry per closed group: the converted marks, or null for a group that had no marks.
    /// </summary>
    internal int[][] GetIndexLists()
    {
        int[][] result;
        int i;
        if (this.indexLists.Count > 0)
        {
            result = new int[this.indexLists.Count][];
            i = 0;
            while (i < result.Length)
            {
                if (this.indexLists[i] != null)
                {
                    result[i] = (int[])this.indexLists[i];
                }
                i++;
            }
            return result;
        }
        return null;
    }

}
/// <summary>
/// Holds output and formatting options. The constructor creates a ColorPalette and a FormatSettings
/// and wires the palette into the formatter as its color source. Locale and culture are not stored
/// here but read and written straight through to that formatter.
/// </summary>
internal sealed class RenderSettings
{
    private DocumentSession session;
    private FormatSettings formatter;
    private ColorPalette styleSheet;
    private bool caching;
    internal bool strictMode;
    private bool preserveSpace;
    private bool emitBom;
    private bool skipEmpty;
    private Hashtable nameMap;
    private bool keepComments;
    private bool trimWhitespace;
    internal short pageWidth = 1200;
    /// <summary>
    /// Only bit value 2 is read or written here; the default of 2 means GetOptionFlag starts out
    /// true.
    /// </summary>
    internal byte optionFlags = 2;
    private int maxDepth = 100;
    private double tolerance = 0.001;
    private bool ignoreCase = true;
    private short lineHeight = 600;
    private bool useCache = true;
    private bool useIndent = true;
    private Encoding encoding = Encoding.Default;
    internal bool autoClose = true;
    private string defaultText = StringTable2.fmp(1901536185);
    private ushort marginTop = 200;
    /// <summary>
    /// The margin and gutter fields are ushort, so their int setters narrow: 70000 is stored as
    /// 4464 and -1 as 65535.
    /// </summary>
    private ushort marginLeft = 9225;
    private ushort marginRight = 14940;
    private ushort marginBottom = 120;
    private ushort gutterWidth = 240;
    private bool showBorders = true;
    private bool showHeaders = true;

    /// <summary>
    /// caching is still false at this point, so the formatter starts with
    /// SetUseSystemCulture(false).
    /// </summary>
    internal RenderSettings(DocumentSession session, ContextMode mode)
    {
        this.session = session;
        this.styleSheet = new ColorPalette();
        this.formatter = new FormatSettings(mode);
        this.formatter.SetSourceOptions(new PaletteColorProvider(this.styleSheet));
        this.formatter.SetUseSystemCulture(this.caching);
        return;
    }

    internal ColorPalette GetStyleSheet()
    {
        return this.styleSheet;
    }

    public bool GetCaching()
    {
        return this.caching;
    }

    /// <summary>
    /// Keeps the formatter in step with the flag; assigning caching directly would leave the two
    /// out of sync.
    /// </summary>
    public void SetCaching(bool value)
    {
        this.caching = value;
        this.formatter.SetUseSystemCulture(value);
        return;
    }

    public bool GetPreserveSpace()
    {
        return this.preserveSpace;
    }

    public void SetPreserveSpace(bool value)
    {
        this.preserveSpace = value;
        return;
    }

    public bool GetOptionFlag()
    {
        return (this.optionFlags & 2) != 0;
    }

    /// <summary>
    /// Setting ORs in 2 and clearing ANDs with 253, so only that bit changes: 5 becomes 7 when set,
    /// and 7 becomes 5 when cleared.
    /// </summary>
    public void SetOptionFlag(bool value)
    {
        if (value)
        {
            this.optionFlags = (byte)(this.optionFlags | 2);
        }
        else
        {
            this.optionFlags = (byte)(this.optionFlags & 253);
        }
        return;
    }

    public bool GetEmitBom()
    {
        return this.emitBom;
    }

    public void SetEmitBom(bool value)
    {
        this.emitBom = value;
        return;
    }

    public int GetMaxDepth()
    {
        return this.maxDepth;
    }

    public void SetMaxDepth(int value)
    {
        this.maxDepth = value;
        return;
    }

    public double GetTolerance()
    {
        return this.tolerance;
    }

    public void SetTolerance(double value)
    {
        this.tolerance = value;
        return;
    }

    internal bool GetSkipEmpty()
    {
        return this.skipEmpty;
    }

    internal void SetSkipEmpty(bool value)
    {
        this.skipEmpty = value;
        return;
    }

    public int GetLineHeight()
    {
        return this.lineHeight;
    }

    /// <summary>
    /// Narrows to short, so values above 32767 wrap, e.g. 40000 is stored as -25536.
    /// </summary>
    public void SetLineHeight(int value)
    {
        this.lineHeight = (short)value;
        return;
    }

    public bool GetIgnoreCase()
    {
        return this.ignoreCase;
    }

    public void SetIgnoreCase(bool value)
    {
        this.ignoreCase = value;
        return;
    }

    public bool GetUseCache()
    {
        return this.useCache;
    }

    public void SetUseCache(bool value)
    {
        this.useCache = value;
        return;
    }

    public bool GetUseIndent()
    {
        return this.useIndent;
    }

    public void SetUseIndent(bool value)
    {
        this.useIndent = value;
        return;
    }

    internal FormatSettings GetFormatter()
    {
        return this.formatter;
    }

    /// <summary>
    /// The locale is the formatter's calendar kind; this class keeps no copy of it.
    /// </summary>
    public ContextMode GetLocale()
    {
        return this.formatter.GetCalendarKind();
    }

    public void SetLocale(ContextMode value)
    {
        this.formatter.SetCalendarKind(value);
        return;
    }

    public CultureInfo GetCulture()
    {
        return this.formatter.GetCulture();
    }

    public void SetCulture(CultureInfo value)
    {
        this.formatter.SetCulture(value);
        return;
    }

    /// <summary>
    /// Built lazily with two different keys mapped to the same value. SetNameMap replaces the whole
    /// table, and setting null makes the next call rebuild these defaults.
    /// </summary>
    internal Hashtable GetNameMap()
    {
        if (this.nameMap == null)
        {
            this.nameMap = new Hashtable();
            this.nameMap.Add(StringTable2.fmp(1901498924), StringTable2.fmp(1901499024));
            this.nameMap.Add(StringTable2.fmp(1901498816), StringTable2.fmp(1901499024));
        }
        return this.nameMap;
    }

    internal void SetNameMap(Hashtable value)
    {
        this.nameMap = value;
        return;
    }

    public bool GetKeepComments()
    {
        return this.keepComments;
    }

    public void SetKeepComments(bool value)
    {
        this.keepComments = value;
        return;
    }

    public bool GetTrimWhitespace()
    {
        return this.trimWhitespace;
    }

    public void SetTrimWhitespace(bool value)
    {
        this.trimWhitespace = value;
        return;
    }

    internal string GetDefaultText()
    {
        return this.defaultText;
    }

    internal void SetDefaultText(string value)
    {
        this.defaultText = value;
        return;
    }

    /// <summary>
    /// There is no setter, so the top margin always reads as its initial 200.
    /// </summary>
    internal ushort GetMarginTop()
    {
        return this.marginTop;
    }

    internal int GetGutterWidth()
    {
        return this.gutterWidth;
    }

    internal void SetGutterWidth(int value)
    {
        this.gutterWidth = (ushort)value;
        return;
    }

    internal int GetMarginBottom()
    {
        return this.marginBottom;
    }

    internal void SetMarginBottom(int value)
    {
        this.marginBottom = (ushort)value;
        return;
    }

    internal int GetMarginRight()
    {
        return this.marginRight;
    }

    internal void SetMarginRight(int value)
    {
        this.marginRight = (ushort)value;
        return;
    }

    internal int GetMarginLeft()
    {
        return this.marginLeft;
    }

    internal void SetMarginLeft(int value)
    {
        this.marginLeft = (ushort)value;
        return;
    }

    public bool GetShowBorders()
    {
        return this.showBorders;
    }

    public void SetShowBorders(bool value)
    {
        this.showBorders = value;
        return;
    }

    public bool GetShowHeaders()
    {
        return this.showHeaders;
    }

    public void SetShowHeaders(bool value)
    {
        this.showHeaders = value;
        return;
    }

}
/// <summary>
/// Reads three labels from the direct children of an XML node, matching on local name so any
/// namespace prefix is ignored.
/// </summary>
internal sealed class CellLabels
{
    private string labelA;
    private string labelB;
    private string labelC;

    internal CellLabels(XmlNode node)
    {
        // Each match takes the child's InnerText, which includes text of nested elements. A
        // repeated child overwrites the earlier value, a missing one leaves its label null, and
        // other children are ignored.
        foreach (XmlNode child in node.ChildNodes)
        {
            if (child.LocalName.Equals(StringTable2.fmp(1901572573)))
            {
                this.labelA = child.InnerText;
            }
            else if (child.LocalName.Equals(StringTable2.fmp(1901572595)))
            {
                this.labelB = child.InnerText;
            }
            else if (child.LocalName.Equals(StringTable2.fmp(1901572587)))
            {
                this.labelC = child.InnerText;
            }
        }
        return;
    }

    public string GetLabelA()
    {
        return this.labelA;
    }

    public void SetLabelA(string value)
    {
        this.labelA = value;
        return;
    }

    public string GetLabelB()
    {
        return this.labelB;
    }

    public void SetLabelB(string value)
    {
        this.labelB = value;
        return;
    }

    public string GetLabelC()
    {
        return this.labelC;
    }

    public void SetLabelC(string value)
    {
        this.labelC = value;
        return;
    }

}
/// <summary>
/// A named value held in a NamedItemCollection. The flags carry an id, and bit 0x01000000 marks an
/// entry whose value is the reference name for entries with the matching id.
/// </summary>
internal sealed class PropertyEntry
{
    private NamedItemCollection collection;
    private BlockKind definition;
    private int flags;
    private string name;
    private object value;
    private bool readOnly;

    internal PropertyEntry(NamedItemCollection collection, BlockKind definition, int flags, string name, object value, bool readOnly)
    {
        this.collection = collection;
        this.definition = definition;
        this.flags = flags;
        this.name = name;
        this.value = value;
        this.readOnly = readOnly;
        return;
    }

    public string GetName()
    {
        return this.name;
    }

    public object GetValue()
    {
        return this.value;
    }

    /// <summary>
    /// Only this setter rejects null; the constructor stores whatever value it is given.
    /// </summary>
    public void SetValue(object value)
    {
        if (value == null)
        {
            throw new ArgumentNullException(StringTable2.fmp(1901554349));
        }
        this.value = value;
        return;
    }

    public bool HasReference()
    {
        return this.FindReferenceName() != null;
    }

    /// <summary>
    /// Scans the owning collection in order for the first entry that has the marker bit and whose
    /// flags, with that bit cleared, equal this entry's raw flags. For example, an entry with flags
    /// 0x05 is named by one with flags 0x01000005. Returns null if none matches.
    /// </summary>
    public string FindReferenceName()
    {
        int i;
        PropertyEntry entry;
        i = 0;
        while (i < this.collection.GetCount())
        {
            entry = this.collection.ItemAt(i);
            if (entry.HasFlagBit() && entry.GetBaseFlags() == this.GetRawFlags())
            {
                return (string)entry.GetValue();
            }
            i = i + 1;
        }
        return null;
    }

    /// <summary>
    /// int and uint both map to Number; any value type not tested here, such as long or float,
    /// throws.
    /// </summary>
    public DataType2 GetValueKind()
    {
        if (this.value is string)
        {
            return DataType2.String;
        }
        if (this.value is bool)
        {
            return DataType2.Boolean;
        }
        if (this.value is DateTime)
        {
            return DataType2.DateTime;
        }
        if (this.value is int || this.value is uint)
        {
            return DataType2.Number;
        }
        if (this.value is double)
        {
            return DataType2.Double;
        }
        if (this.value is byte[])
        {
            return DataType2.Blob;
        }
        throw new Exception(StringTable2.fmp(1901554262));
    }

    public bool IsReadOnly()
    {
        return this.readOnly;
    }

    internal int GetRawFlags()
    {
        return this.flags;
    }

    /// <summary>
    /// Clears only bit 0x01000000, so 0x01000005 gives 5.
    /// </summary>
    internal int GetBaseFlags()
    {
        return this.flags & -16777217;
    }

    internal bool HasFlagBit()
    {
        return (this.flags & 16777216) != 0;
    }

    internal BlockKind GetDefinition()
    {
        return this.definition;
    }

    /// <summary>
    /// Doubles use the invariant culture, so 1.5 always prints as "1.5". Dates use the current
    /// culture's short date pattern, and booleans map to one of two table strings.
    /// </summary>
    public override string ToString()
    {
        switch (this.GetValueKind())
        {
            case DataType2.String:
            {
                return (string)this.value;
            }
            case DataType2.Number:
            {
                return this.value.ToString();
            }
            case DataType2.Double:
            {
                return ((double)this.value).ToString(CultureInfo.InvariantCulture);
            }
            case DataType2.Boolean:
            {
                return (bool)this.value ? (StringTable2.fmp(1901590778)) : (StringTable2.fmp(1901592567));
            }
            case DataType2.DateTime:
            {
                return ((DateTime)this.value).ToShortDateString();
            }
            case DataType2.Blob:
            {
                return this.value.ToString();
            }
            default:
            {
                break;
            }
        }
        throw new Exception(StringTable2.fmp(1901554262));
    }

    /// <summary>
    /// A uint is reinterpreted, so in the default unchecked context 4294967295 becomes -1. Any
    /// value that is neither int nor uint throws InvalidCastException when unboxed.
    /// </summary>
    public int GetInt()
    {
        if (this.GetValue() is uint)
        {
            return (int)((uint)this.GetValue());
        }
        return (int)this.GetValue();
    }

    /// <summary>
    /// A uint widens without sign extension, so 4294967295 stays 4294967295, while an int keeps its
    /// sign.
    /// </summary>
    internal long GetLong()
    {
        if (this.GetValue() is uint)
        {
            return (long)((uint)this.GetValue());
        }
        return (long)((int)this.GetValue());
    }

    /// <summary>
    /// Unboxing needs the exact type, so an entry holding an int throws here rather than
    /// converting.
    /// </summary>
    public double GetDouble()
    {
        return (double)this.GetValue();
    }

    public DateTime GetDate()
    {
        return (DateTime)this.GetValue();
    }

    public bool GetBool()
    {
        return (bool)this.GetValue();
    }

    /// <summary>
    /// Shallow copy: the clone shares the collection, definition and value object with this entry,
    /// so a byte[] value is the same array in both.
    /// </summary>
    internal PropertyEntry Clone()
    {
        PropertyEntry copy;
        copy = (PropertyEntry)this.MemberwiseClone();
        return copy;
    }

}
/// <summary>
/// Checks that a reference arc resolves at both ends: its from end to locators and its to end to
/// references. Unlike the definition-arc check, it compares no concepts.
/// </summary>
internal sealed class ReferenceArcValidator : XbrlDocumentAdapter
{
    private Aspose.Finance.Xbrl.ReferenceArc referenceArc;

    public ReferenceArcValidator(Aspose.Finance.Xbrl.XbrlInstance instance, Aspose.Finance.Xbrl.ReferenceArc arc) : 
            base(instance)
    {
        this.referenceArc = arc;
    }

    public ReferenceArcValidator(Aspose.Finance.Xbrl.Inline.InlineXbrlDocument document, Aspose.Finance.Xbrl.ReferenceArc arc
            ) : 
            base(document)
    {
        this.referenceArc = arc;
    }

    /// <summary>
    /// The two checks are independent and both may add an error; a null list counts as empty.
    /// </summary>
    internal void ValidateReferences()
    {
        string[] fromParts;
        string[] toParts;
        string fromMessage;
        string toMessage;
        Aspose.Finance.Xbrl.Validator.ValidationError fromError;
        Aspose.Finance.Xbrl.Validator.ValidationError toError;
        List<Aspose.Finance.Xbrl.LocatorElement> fromLocs;
        List<Aspose.Finance.Xbrl.Reference> toReferences;
        fromLocs = this.referenceArc.GetFromLocs();
        if (fromLocs == null || fromLocs.Count == 0)
        {
            fromParts = new string[5];
            fromParts[0] = StringTable2.fmp(1901452633);
            fromParts[1] = this.referenceArc.From;
            fromParts[2] = StringTable2.fmp(1901471176);
            fromParts[3] = this.referenceArc.To;
            fromParts[4] = StringTable2.fmp(1901471221);
            fromMessage = string.Concat(fromParts);
            fromError = new Aspose.Finance.Xbrl.Validator.ArcValidationError(Aspose.Finance.Xbrl.Validator.ValidationErrorCode.ReferenceArcFromNotFound, fromMessage, this.referenceArc);
            this.AddError(fromError);
        }
        // The to end is read as references, not locators, so this check has its own closing
        // fragment and error code.
        toReferences = this.referenceArc.GetToRefereces();
        if (toReferences == null || toReferences.Count == 0)
        {
            toParts = new string[5];
            toParts[0] = StringTable2.fmp(1901452633);
            toParts[1] = this.referenceArc.From;
            toParts[2] = StringTable2.fmp(1901471176);
            toParts[3] = this.referenceArc.To;
            toParts[4] = StringTable2.fmp(1901452659);
            toMessage = string.Concat(toParts);
            toError = new Aspose.Finance.Xbrl.Validator.ArcValidationError(Aspose.Finance.Xbrl.Validator.ValidationErrorCode.ReferenceArcToNotFound, toMessage, this.referenceArc);
            this.AddError(toError);
        }
        return;
    }

}
/// <summary>
/// A slice of a byte buffer plus its creation time; the fields are public and not checked against
/// each other.
/// </summary>
internal sealed class CacheBlock
{
    public byte[] data;
    public int start;
    public int length;
    public DateTime createdUtc;

    public CacheBlock()
    {
        // Stamped one tick past the current UTC time when the block is created.
        this.createdUtc = DateTime.UtcNow.AddTicks(1L);
        return;
    }

}
internal sealed partial class DecoderState
{
    /// <summary>
    /// Fixed four-byte sequence shared by all instances.
    /// </summary>
    private static readonly byte[] FlushMarker = new byte[]{0, 0, 255, 255};
    private CursorState cursor;
    internal ZlibStream symbolTable;
    internal int bitCount;
    internal uint bitBuffer;
    internal uint window;
    internal int position;
    internal int size;
    internal DeflateEncoder tableEntry;
    /// <summary>
    /// True unless the bool constructor is given false.
    /// </summary>
    private bool includeHeader = true;

    public DecoderState()
    {
        return;
    }

    public DecoderState(bool includeHeader)
    {
        this.includeHeader = includeHeader;
        return;
    }

}
/// <summary>
/// Platform-invoke declarations for Windows CNG in ncrypt.dll, with safe-handle types so that
/// providers and keys are freed through NCryptFreeObject. Each native call returns a status that
/// callers pass to ThrowIfFailed.
/// </summary>
internal static class NativeCrypto
{

    /// <summary>
    /// Zero means success. Any other status throws InvalidOperationException whose message is the
    /// status in decimal, e.g. status 5 gives "5".
    /// </summary>
    public static void ThrowIfFailed(uint status)
    {
        uint code;
        if (status != 0)
        {
            code = status;
            throw new InvalidOperationException(code.ToString());
        }
        return;
    }

    /// <summary>
    /// Unicode marshaling passes the provider name as UTF-16; the handle comes back through the out
    /// parameter and owns the native object.
    /// </summary>
    [DllImport("ncrypt.dll", CharSet = CharSet.Unicode)]
    public static extern uint NCryptOpenStorageProvider(out ProviderHandle provider, string providerName, uint flags);

    /// <summary>
    /// The key bytes are marshaled as an array pointer, and dataSize is passed separately, so the
    /// caller keeps it in step with the array.
    /// </summary>
    [DllImport("ncrypt.dll", CharSet = CharSet.Unicode)]
    public static extern uint NCryptImportKey(ProviderHandle provider, IntPtr importKey, string blobType, IntPtr parameterList, out KeyHandle key, [MarshalAs(UnmanagedType.LPArray)] byte[] data, int dataSize, uint flags);

    [DllImport("ncrypt.dll")]
    public static extern uint NCryptFreeObject(IntPtr handle);

    /// <summary>
    /// The number of bytes written comes back in resultSize, and inputSize and outputSize are
    /// passed separately from the arrays.
    /// </summary>
    [DllImport("ncrypt.dll")]
    public static extern uint NCryptEncrypt(KeyHandle key, [MarshalAs(UnmanagedType.LPArray)] byte[] input, int inputSize, IntPtr paddingInfo, [MarshalAs(UnmanagedType.LPArray)] byte[] output, int outputSize, out int resultSize, int flags);

    /// <summary>
    /// Plain value type with one uint and five int fields, in declaration order.
    /// </summary>
    public struct KeyBlob
    {
        public uint Flags;
        public int Length;
        public int Version;
        public int Reserved;
        public int Padding;
        public int Checksum;
    }

    /// <summary>
    /// Owns a CNG key handle and frees it once through NCryptFreeObject when disposed or finalized.
    /// IsInvalid treats only zero as invalid, so -1 is not treated as invalid; release reports
    /// success only for status zero.
    /// </summary>
    [SecurityCritical]
    public sealed class KeyHandle : SafeHandleZeroOrMinusOneIsInvalid
    {
        public KeyHandle() : 
                base(true)
        {
            return;
        }

        public override bool IsInvalid
        {
            get
            {
                return this.handle == IntPtr.Zero;
            }
        }

        protected override bool ReleaseHandle()
        {
            return NativeCrypto.NCryptFreeObject(this.handle) == 0;
        }

    }

    /// <summary>
    /// Same ownership rules as KeyHandle, applied to a storage provider handle.
    /// </summary>
    [SecurityCritical]
    public sealed class ProviderHandle : SafeHandleZeroOrMinusOneIsInvalid
    {
        public ProviderHandle() : 
                base(true)
        {
            return;
        }

        public override bool IsInvalid
        {
            get
            {
                return this.handle == IntPtr.Zero;
            }
        }

        protected override bool ReleaseHandle()
        {
            return NativeCrypto.NCryptFreeObject(this.handle) == 0;
        }

    }
}
/// <summary>
/// Reads one bracketed section of a number format and records the result: a color in color, or a
/// hex value in index for "$" sections. host is used only for numbered colors.
/// </summary>
internal sealed class ColorParser
{
    private string colorName;
    private FormatSettings host;
    private Color color;
    private short index;

    /// <summary>
    /// Starts as Color.Empty, so a caller can tell whether any parse set a color.
    /// </summary>
    public ColorParser()
    {
        this.color = Color.Empty;
        return;
    }

    internal string GetColorName()
    {
        return this.colorName;
    }

    internal void SetColorName(string value)
    {
        this.colorName = value;
        return;
    }

    internal FormatSettings GetHost()
    {
        return this.host;
    }

    internal void SetHost(FormatSettings value)
    {
        this.host = value;
        return;
    }

    internal Color GetColor()
    {
        return this.color;
    }

    internal void SetColor(Color value)
    {
        this.color = value;
        return;
    }

    internal short GetIndex()
    {
        return this.index;
    }

    internal void SetIndex(short value)
    {
        this.index = value;
        return;
    }

    /// <summary>
    /// position is the first character inside the brackets. Returns the index just past the closing
    /// ']' or, if none is found, end. Unrecognized content leaves color and index unchanged and
    /// simply skips to the next ']'.
    /// </summary>
    internal int ParseColorToken(char[] chars, int position, int end, StringBuilder literal, bool quoteLiteral)
    {
        switch (chars[position])
        {
            // A "$" section: text before a '-' is literal, and text after the last '-' is a hex
            // value. "$X-409]" appends X as a literal and sets index to 0x409; with no '-', the
            // whole text is appended as a literal.
            case '$':
            {
                position++;
                bool isLiteral = true;
                int segmentStart = position;
                while (position < end)
                {
                    char current = chars[position];
                    // Each '-' flushes the segment before it as literal text, so in "$A-B-C]" both
                    // A and B are appended and only C is parsed.
                    if (current == '-')
                    {
                        this.AppendLiteral(literal, chars, segmentStart, position, quoteLiteral);
                        position++;
                        segmentStart = position;
                        isLiteral = false;
                        continue;
                    }
                    if (current == ']')
                    {
                        if (isLiteral)
                        {
                            this.AppendLiteral(literal, chars, segmentStart, position, quoteLiteral);
                        }
                        else if (segmentStart < position)
                        {
                            // A parse failure is swallowed and index keeps its old value; values
                            // wider than a short are truncated, e.g. 0x12345 becomes 0x2345.
                            try
                            {
                                int parsed = int.Parse(new string(chars, segmentStart, position - segmentStart), NumberStyles.HexNumber);
                                this.index = (short)parsed;
                            }
                            catch
                            {
                            }
                        }
                        return position + 1;
                    }
                    position++;
                }
                break;
            }
            // Matches "Blue]" or "Black]"; only the first two letters are checked
            // case-insensitively before branching on the third.
            case 'B':
            case 'b':
            {
                // At least five characters must remain before the branch reads ahead.
                if (position + 4 >= end)
                {
                    break;
                }
                position++;
                if (chars[position] != 'l' && chars[position] != 'L')
                {
                    break;
                }
                position++;
                char third = chars[position];
                if (third == 'U' || third == 'u')
                {
                    if (chars[position + 2] == ']' && (chars[position + 1] == 'e' || chars[position + 1] == 'E'))
                    {
                        this.color = Color.Blue;
                        return position + 3;
                    }
                }
                else if (third == 'A' || third == 'a')
                {
                    if (position + 3 < end && chars[position + 3] == ']' && (chars[position + 1] == 'c' || chars[position + 1] == 'C') && (chars[position + 2] == 'k' || chars[position + 2] == 'K'))
                    {
                        this.color = Color.Black;
                        return position + 4;
                    }
                }
                break;
            }
            // Matches "Cyan]" or "Color" followed by one or two digits and ']'.
            case 'C':
            case 'c':
            {
                if (position + 4 >= end)
                {
                    break;
                }
                char second = chars[position + 1];
                if (second == 'Y' || second == 'y')
                {
                    if (chars[position + 4] == ']' && (chars[position + 2] == 'a' || chars[position + 2] == 'A') && (chars[position + 3] == 'n' || chars[position + 3] == 'N'))
                    {
                        this.color = Color.Cyan;
                        return position + 5;
                    }
                }
                else if (second == 'O' || second == 'o')
                {
                    if (position + 6 < end && (chars[position + 2] == 'l' || chars[position + 2] == 'L') && (chars[position + 3] == 'o' || chars[position + 3] == 'O') && (chars[position + 4] == 'r' || chars[position + 4] == 'R'))
                    {
                        // position now points at the first digit; a second digit is taken if
                        // present, so "Color10]" gives 10.
                        position = position + 5;
                        if (chars[position] >= '0' && chars[position] <= '9')
                        {
                            int colorNumber = chars[position] - '0';
                            position++;
                            if (chars[position] >= '0' && chars[position] <= '9')
                            {
                                colorNumber = colorNumber * 10 + (chars[position] - '0');
                                position++;
                            }
                            // Only numbers 1 to 56 are accepted; "Color57]" fails this test and
                            // falls through to the skip loop. host must be set before the call
                            // because it is dereferenced here.
                            if (position < end && chars[position] == ']' && colorNumber > 0 && colorNumber < 57)
                            {
                                if (this.host.GetSourceOptions() != null)
                                {
                                    this.color = this.host.GetSourceOptions().GetColor(colorNumber);
                                }
                                else
                                {
                                    this.color = IndexedColorPalette.GetIndexedColor(colorNumber);
                                }
                                return position + 1;
                            }
                        }
                    }
                }
                break;
            }
            // This and the M, R, W and Y cases match only an uppercase first letter; later letters
            // may be either case.
            case 'G':
            {
                if (position + 5 < end && chars[position + 5] == ']' && (chars[position + 1] == 'r' || chars[position + 1] == 'R') && (chars[position + 2] == 'e' || chars[position + 2] == 'E') && (chars[position + 3] == 'e' || chars[position + 3] == 'E') && (chars[position + 4] == 'n' || chars[position + 4] == 'N'))
                {
                    this.color = Color.Green;
                    return position + 6;
                }
                break;
            }
            case 'M':
            {
                if (position + 7 < end && chars[position + 7] == ']' && (chars[position + 1] == 'a' || chars[position + 1] == 'A') && (chars[position + 2] == 'g' || chars[position + 2] == 'G') && (chars[position + 3] == 'e' || chars[position + 3] == 'E') && (chars[position + 4] == 'n' || chars[position + 4] == 'N') && (chars[position + 5] == 't' || chars[position + 5] == 'T') && (chars[position + 6] == 'a' || chars[position + 6] == 'A'))
                {
                    this.color = Color.Magenta;
                    return position + 8;
                }
                break;
            }
            case 'R':
            {
                if (position + 3 < end && chars[position + 3] == ']' && (chars[position + 1] == 'e' || chars[position + 1] == 'E') && (chars[position + 2] == 'd' || chars[position + 2] == 'D'))
                {
                    this.color = Color.Red;
                    return position + 4;
                }
                break;
            }
            case 'W':
            {
                if (position + 5 < end && chars[position + 5] == ']' && (chars[position + 1] == 'h' || chars[position + 1] == 'H') && (chars[position + 2] == 'i' || chars[position + 2] == 'I') && (chars[position + 3] == 't' || chars[position + 3] == 'T') && (chars[position + 4] == 'e' || chars[position + 4] == 'E'))
                {
                    this.color = Color.White;
                    return position + 6;
                }
                break;
            }
            case 'Y':
            {
                if (position + 6 < end && chars[position + 6] == ']' && (chars[position + 1] == 'e' || chars[position + 1] == 'E') && (chars[position + 2] == 'l' || chars[position + 2] == 'L') && (chars[position + 3] == 'l' || chars[position + 3] == 'L') && (chars[position + 4] == 'o' || chars[position + 4] == 'O') && (chars[position + 5] == 'w' || chars[position + 5] == 'W'))
                {
                    this.color = Color.Yellow;
                    return position + 7;
                }
                break;
            }
            // Other leading characters are tried as CJK color names: two characters followed by
            // ']' (a name ending in 色, or 洋红) or the three-character 蓝绿色.
            default:
            {
                if (position + 2 >= end)
                {
                    break;
                }
                if (chars[position + 2] == ']')
                {
                    if (chars[position + 1] == '色')
                    {
                        switch (chars[position])
                        {
                            case '红':
                                this.color = Color.Red;
                                return position + 3;
                            case '绿':
                                this.color = Color.Green;
                                return position + 3;
                            case '蓝':
                                this.color = Color.Blue;
                                return position + 3;
                            case '黑':
                                this.color = Color.Black;
                                return position + 3;
                            case '黄':
                                this.color = Color.Yellow;
                                return position + 3;
                            case '白':
                                this.color = Color.White;
                                return position + 3;
                            default:
                                break;
                        }
                    }
                    else if (chars[position] == '洋' && chars[position + 1] == '红')
                    {
                        this.color = Color.Magenta;
                        return position + 3;
                    }
                }
                else if (position + 3 < end && chars[position + 3] == ']' && chars[position + 2] == '色' && chars[position] == '蓝' && chars[position + 1] == '绿')
                {
                    this.color = Color.Cyan;
                    return position + 4;
                }
                break;
            }
        }
        // Fallback for anything not returned above: skip to just past the next ']' or stop at end.
        while (position < end)
        {
            if (chars[position] == ']')
            {
                return position + 1;
            }
            position++;
        }
        return position;
    }

    /// <summary>
    /// Appends chars[start..stop) as a literal: quoted through FormatterBase.AppendQuotedChars when
    /// quote is set, otherwise wrapped in double quotes. An empty range or null builder appends
    /// nothing.
    /// </summary>
    private void AppendLiteral(StringBuilder builder, char[] chars, int start, int stop, bool quote)
    {
        if (start >= stop || builder == null)
        {
            return;
        }
        if (quote)
        {
            FormatterBase.AppendQuotedChars(builder, chars, start, stop);
        }
        else
        {
            builder.Append('"');
            builder.Append(chars, start, stop - start);
            builder.Append('"');
        }
        return;
    }

}
/// <summary>
/// An OwnedItem whose owner kind comes from its constructor or is copied from another item.
/// </summary>
internal sealed class DocumentWriter : OwnedItem
{

    public DocumentWriter()
    {
        this.owner = CellValueKind.Default;
        return;
    }

    public DocumentWriter(CellValueKind kind)
    {
        this.owner = kind;
        return;
    }

    /// <summary>
    /// Copies the flag from source instead of setting owner directly.
    /// </summary>
    internal DocumentWriter(OwnedItem source)
    {
        this.CopyFlagFrom(source);
        return;
    }

    /// <summary>
    /// Copies the item's flag onto this writer; nothing else of the item is stored.
    /// </summary>
    internal void WriteItem(ColumnSettings item)
    {
        this.CopyFlagFrom(item);
        return;
    }

}
/// <summary>
/// Static helpers for loading and reading XML text.
/// </summary>
internal sealed class XmlHelper
{

    internal static XmlDocument ParseXml(string xml)
    {
        XmlDocument document;
        document = new XmlDocument();
        // With no resolver, external resources referenced by the markup are not fetched while
        // loading. LoadXml throws XmlException on malformed input.
        document.XmlResolver = null;
        document.LoadXml(xml);
        return document;
    }

    internal static string GetInnerXml(XmlNode node)
    {
        return node.InnerXml;
    }

}
/// <summary>
/// Key used to compare two sources by their two color filters and a name.
/// </summary>
internal sealed class ComparisonKey
{
    internal string name;
    internal ColorStyle primaryFilter = new ColorStyle(false);
    internal ColorStyle secondaryFilter = new ColorStyle(false);

    public ComparisonKey()
    {
        return;
    }

    /// <summary>
    /// Two nulls are equal and one null is not. Otherwise both filters and the name must match,
    /// checked in that order.
    /// </summary>
    internal static bool AreEqual(ComparisonKey left, ComparisonKey right)
    {
        if (left == null && right == null)
        {
            return true;
        }
        if (left != null && right != null)
        {
            if (left.primaryFilter.DiffersFrom(right.primaryFilter))
            {
                return false;
            }
            if (left.secondaryFilter.DiffersFrom(right.secondaryFilter))
            {
                return false;
            }
            // left.name must be non-null here, since Equals is called on it.
            if (!left.name.Equals(right.name))
            {
                return false;
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// The filters are crossed: the source's primary color goes into secondaryFilter and its
    /// secondary color into primaryFilter. An automatic color is replaced by the indexed kind with
    /// the source's matching index.
    /// </summary>
    internal static ComparisonKey FromSource(Cell2 source)
    {
        ComparisonKey key;
        key = new ComparisonKey();
        key.secondaryFilter.CopyFrom(source.PrimaryColor);
        if (source.PrimaryColor.IsAutomatic())
        {
            key.secondaryFilter.SetKind(ColorKind.Indexed, source.PrimaryIndex());
        }
        key.primaryFilter.CopyFrom(source.SecondaryColor);
        if (source.SecondaryColor.IsAutomatic())
        {
            key.primaryFilter.SetKind(ColorKind.Indexed, source.SecondaryIndex());
        }
        key.name = NumberFormatter.eex(source.Kind());
        return key;
    }

}
