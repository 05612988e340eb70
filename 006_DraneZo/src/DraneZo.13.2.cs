/*
 * Resolves style values, sometimes as a share of an owner's width, and builds GDI+ fonts that fall
 * back to installed families and to styles those families offer. It also keeps a lazily built list
 * of laid-out page lines and maps character offsets onto them by walking each line's length.
 * Several small classes add a threshold rule, a forwarding line-break rule, a supported-type
 * filter, blend and alpha-scaling math, and a row that stacks items. A value list writes itself
 * out with brackets and separators, and when simplified it sums numeric items that share a key.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Text;
using System.IO;
using System.Linq;

/// <summary>
/// Resolves a style value, optionally as a percentage of the owner's width.
/// </summary>
internal sealed class ValueResolver2 : ResourceBase
{
    /// <summary>
    /// Stores the key in ancq and the owner in anco, seeds ancp with a table string that Evaluate
    /// uses as its starting result, and sets ancv.
    /// </summary>
    public ValueResolver2(string key, ActionBase3 owner)
    {
        ancq = key;
        anco = owner;
        ancp = StringTable5.Lookup(-844699627);
        ancv = true;
    }

    /// <summary>
    /// Applying has no effect here; only Evaluate produces ancr.
    /// </summary>
    public override void ApplyTo(ActionBase3 target)
    {
    }

    /// <summary>
    /// Computes the actual value from the key and the owner's style.
    /// </summary>
    public override void Evaluate()
    {
        // The three checks below run in order and each match overwrites ancr, so a numeric key
        // beats a suffix match, which beats the special-key match; with no match ancr stays equal
        // to ancp.
        ancr = ancp;
        if (ancq.Equals(StringTable5.Lookup(-844740205)))
        {
            // This branch reads the style from anco.bnfe, while the suffix branch below reads it
            // from anco itself.
            ancr = DocumentLoader2.GetStyleValue(anco.bnfe, StringTable5.Lookup(-844726992));
        }

        if (ancq.EndsWith(StringTable5.Lookup(-844751658)))
        {
            // The suffix is removed and the rest must parse as an integer, or Convert.ToInt32
            // throws a FormatException.
            int per = Convert.ToInt32(ancq.Replace(StringTable5.Lookup(-844751658), string.Empty).Trim());
            string width = DocumentLoader2.GetStyleValue(anco, StringTable5.Lookup(-844726992));
            // If beqi or IsNumericValue rejects the width, ancr keeps whatever the earlier steps
            // set.
            if (StreamCopier.beqi(width))
            {
                if (DocumentLoader2.IsNumericValue(width))
                {
                    // Example: per 50 and width "301" give 301 * 0.5 = 150.5, and decimal
                    // Math.Round rounds half to even, so ancr becomes "150".
                    ancr = Convert.ToString(Convert.ToInt32(Math.Round(Convert.ToDecimal(width) * (Convert.ToDecimal(per) / Convert.ToDecimal(100)))));
                }
            }
        }

        if (DocumentLoader2.IsNumericValue(ancq))
        {
            ancr = Convert.ToString(Formatter.cung(StringTable5.Lookup(-844726992), ancq));
        }
    }
}

/// <summary>
/// Holds lookup keys.
/// </summary>
internal sealed class StringKeys2
{
    /// <summary>
    /// Each key is read once from the string table when the class is first used.
    /// </summary>
    public static readonly string PrimaryKey = StringTable5.Lookup(-844753500);

    public static readonly string SecondaryKey = StringTable5.Lookup(-844753496);

    public static readonly string TertiaryKey = StringTable5.Lookup(-844753488);
}

/// <summary>
/// Creates GDI+ fonts, falling back to installed font families.
/// </summary>
internal static class FontFallback
{
    /// <summary>
    /// Built once from the installed families and keyed by family name, so fonts installed later
    /// are not seen; the lookup is case-sensitive.
    /// </summary>
    private static readonly Dictionary<string, FontFamily> FontCache = CreateFontCache();

    /// <summary>
    /// Fonts whose file sits in a default font folder skip the loader. For any other font, a null
    /// family or any exception from the loader falls through to creating the font by name.
    /// </summary>
    public static Font CreateFont(StyledFont font, TemporaryFontLoader loader)
    {
        if (!IsDefaultFolderFont(font))
        {
            try
            {
                FontFamily match = loader.GetFontFamily(font);
                if (match != null)
                {
                    // The style is first reduced to one the family offers, because GDI+ rejects a
                    // style the family lacks.
                    return new Font(match, font.Size(), FontStyleAccordingToFamily(match, font.Style()), GraphicsUnit.Point);
                }
            }
            catch (Exception)
            {
            }
        }

        return CreateFontOrFallback(font.FontName(), font.Size(), font.Style());
    }

    /// <summary>
    /// If creating the font by name throws, the family is chosen by exact cache name, then by a
    /// table-named family, then as the first cached family, and the style is adjusted to fit it.
    /// </summary>
    public static Font CreateFontOrFallback(string name, float size, FontStyle style)
    {
        try
        {
            return new Font(name, size, style, GraphicsUnit.Point);
        }
        catch (Exception)
        {
            FontFamily matchedFamily = ResolveAvailableFontFamily(name);
            FontStyle matchedStyle = FontStyleAccordingToFamily(matchedFamily, style);
            return new Font(matchedFamily.Name, size, matchedStyle, GraphicsUnit.Point);
        }
    }

    private static FontFamily ResolveAvailableFontFamily(string name)
    {
        FontFamily candidate = FindFontFamilyByName(name);
        if (candidate == null)
        {
            candidate = FindFontFamilyByName(StringTable5.Lookup(-844735122));
        }

        if (candidate == null)
        {
            candidate = FirstAvailableFontFamily();
        }

        if (candidate == null)
        {
            // Reached only when no font families are installed at all.
            throw new InvalidOperationException(StringTable5.Lookup(-844773420));
        }

        return candidate;
    }

    /// <summary>
    /// Example: Bold is requested and the family has only Italic and Bold|Italic; Bold fails, so
    /// the Bold case returns Bold|Italic. For Bold|Italic, Italic is preferred over Bold. Any other
    /// style skips the switch and tries Regular, Bold, Italic, then Bold|Italic before throwing.
    /// </summary>
    private static FontStyle FontStyleAccordingToFamily(FontFamily family, FontStyle style)
    {
        if (family.IsStyleAvailable(style))
        {
            return style;
        }

        switch (style)
        {
            case FontStyle.Bold | FontStyle.Italic:
                if (family.IsStyleAvailable(FontStyle.Italic))
                {
                    return FontStyle.Italic;
                }

                if (family.IsStyleAvailable(FontStyle.Bold))
                {
                    return FontStyle.Bold;
                }

                break;
            case FontStyle.Bold:
            case FontStyle.Italic:
                if (family.IsStyleAvailable(FontStyle.Bold | FontStyle.Italic))
                {
                    return FontStyle.Bold | FontStyle.Italic;
                }

                break;
        }

        if (family.IsStyleAvailable(FontStyle.Regular))
        {
            return FontStyle.Regular;
        }

        if (family.IsStyleAvailable(FontStyle.Bold))
        {
            return FontStyle.Bold;
        }

        if (family.IsStyleAvailable(FontStyle.Italic))
        {
            return FontStyle.Italic;
        }

        if (family.IsStyleAvailable(FontStyle.Bold | FontStyle.Italic))
        {
            return FontStyle.Bold | FontStyle.Italic;
        }

        throw new InvalidOperationException(StringTable5.Lookup(-844773384));
    }

    private static FontFamily FindFontFamilyByName(string name)
    {
        FontFamily family;
        // On a miss, TryGetValue leaves family null, and a null name throws ArgumentNullException.
        FontCache.TryGetValue(name, out family);
        return family;
    }

    /// <summary>
    /// Returns whichever family the dictionary enumerates first, or null when no fonts are
    /// installed.
    /// </summary>
    private static FontFamily FirstAvailableFontFamily()
    {
        foreach (FontFamily candidate in FontCache.Values)
        {
            return candidate;
        }

        return null;
    }

    /// <summary>
    /// True only when the font's source is a FileSource2 whose file directory matches one of the
    /// default factory's paths under berf; any other source, or a missing path, gives false.
    /// </summary>
    private static bool IsDefaultFolderFont(StyledFont font)
    {
        if (font.Font().crzm() is FileSource2 source)
        {
            string path = source.GetPath();
            // Path.GetDirectoryName can return null, for example for a root path, so the directory
            // is checked again below.
            string directory = StreamCopier.beqi(path) ? Path.GetDirectoryName(path) : null;
            if (StreamCopier.beqi(directory))
            {
                foreach (string folder in FontFactory.GetDefault().GetPaths())
                {
                    if (StreamCopier.berf(directory, folder))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        return false;
    }

    private static Dictionary<string, FontFamily> CreateFontCache()
    {
        Dictionary<string, FontFamily> fonts = new Dictionary<string, FontFamily>();
        FontFamily[] availableFonts = new InstalledFontCollection().Families;
        foreach (FontFamily font in availableFonts)
        {
            // A later family with the same name replaces the earlier entry.
            fonts[font.Name] = font;
        }

        return fonts;
    }
}

/// <summary>
/// Satisfied when the current value reaches the configured threshold.
/// </summary>
internal sealed class ThresholdCheck : ExactMatchRule
{
    /// <summary>
    /// Satisfied when chff().fnuo() is greater than or equal to the option value converted by ckui
    /// with Unit.fjbe, so an equal value passes.
    /// </summary>
    public override bool IsSatisfied(IDocumentOptions options)
    {
        double current = chff().fnuo();
        return current >= options.__nb63fac7867d5d21dbb0bcd32().gewx().ckui(Unit.fjbe);
    }
}

/// <summary>
/// Forwards evaluation to an inner line break rule.
/// </summary>
internal sealed class ForwardingWrapper : kgo
{
    private LineBreakRule inner = new LineBreakRule();

    public ForwardingWrapper()
    {
    }

    /// <summary>
    /// Clears busy and sets inline before the base call, so the base logic sees these flags.
    /// </summary>
    public override bool TryApplyFlags(Element6 element, EmitContext context)
    {
        context.SetIsBusy(false);
        context.SetIsInline(true);
        return base.TryApplyFlags(element, context);
    }

    /// <summary>
    /// Each wrapper owns its own inner rule, and every override hands the call straight to it.
    /// </summary>
    public override CompareResult Resolve(EmitContext context)
    {
        return inner.EvaluateLeadingText(context);
    }

    public override CompareResult __nd0159486ec6ab4fadabc71af(EmitContext first, EmitContext second)
    {
        return inner.__nd0159486ec6ab4fadabc71af(first, second);
    }

    public override NodeFlags __nddeb90ce4190b80e476a3602()
    {
        return inner.__nddeb90ce4190b80e476a3602();
    }
}

/// <summary>
/// Accepts only items whose type is among the supported ones.
/// </summary>
internal sealed class SupportedTypeFilter2 : RecordHandlerBase
{
    /// <summary>
    /// An empty fjin list rejects every item before the name is looked up, so an unknown name
    /// throws an ArgumentException, with the name appended, only when the list has entries.
    /// </summary>
    public override bool Check(NamedItemSet item)
    {
        if (!CollectionExtensions3.HasItems(GetContext().fjin()))
        {
            return false;
        }

        ikc type;
        if (!tku.fcib(item.GetName(), out type))
        {
            throw new ArgumentException(StringTable5.Lookup(-845015750) + item.GetName());
        }

        return GetContext().fjin().Contains(type);
    }
}

/// <summary>
/// Holds nodes, weights and offsets.
/// </summary>
internal abstract class TableLayoutBase : rel, IModelBuffer, IDocumentSession2, ITypedObject, IDisposable
{
    /// <summary>
    /// The getters return the stored arrays themselves and the setters keep the caller's arrays, so
    /// changing an element changes this object; nothing checks that the lengths agree.
    /// </summary>
    private GradientStop[] nodes;
    private float[] weights;
    private float[] offsets;

    public GradientStop[] GetNodes()
    {
        return nodes;
    }

    public void SetNodes(GradientStop[] value)
    {
        nodes = value;
    }

    public float[] GetWeights()
    {
        return weights;
    }

    public void SetWeights(float[] value)
    {
        weights = value;
    }

    public float[] GetOffsets()
    {
        return offsets;
    }

    public void SetOffsets(float[] value)
    {
        offsets = value;
    }
}

/// <summary>
/// Applies the luminosity of the source to the backdrop.
/// </summary>
internal sealed class VectorSubtraction : BlendModeMath
{
    /// <summary>
    /// Keeps the backdrop's hue and saturation but replaces its luminosity with the source's.
    /// </summary>
    protected override Vector3 __nadf360d33bc4d00937851c23(Vector3 backdrop, Vector3 source)
    {
        return SetLuminosity(backdrop, Luminosity(source));
    }
}

/// <summary>
/// Scales a color by both alpha values.
/// </summary>
internal sealed class WeightedScaler : MatrixTransformBase
{
    /// <summary>
    /// The second color is premultiplied by its alpha and then scaled by the first alpha; the first
    /// color's channels are ignored. Example: second red 0.8 with alpha 0.5 and first alpha 0.5
    /// give red 0.2 and alpha 0.25.
    /// </summary>
    public override void __n7102807eefa71fabad004834(float firstRed, float firstGreen, float firstBlue, float firstAlpha, float secondRed, float secondGreen, float secondBlue, float secondAlpha, out float red, out float green, out float blue, out float alpha)
    {
        red = secondAlpha * secondRed * firstAlpha;
        green = secondAlpha * secondGreen * firstAlpha;
        blue = secondAlpha * secondBlue * firstAlpha;
        alpha = secondAlpha * firstAlpha;
    }

    public override Vector4 __n7102807eefa71fabad004834(Vector4 first, Vector4 second)
    {
        float firstWeight = first.W;
        float secondWeight = second.W;
        // Scales the second vector's gzol, Y and gzon components by the product of both W values,
        // and uses that product as the new W.
        return new Vector4(new Vector3(second.gzol, second.Y, second.gzon) * (firstWeight * secondWeight), secondWeight * firstWeight);
    }
}

/// <summary>
/// Represents a row whose items are placed below one another.
/// </summary>
internal sealed class ListRowItem : BoxProvider
{
    private readonly int index;

    public ListRowItem(float width, Margins3 margins, int index, MeasureContext context) : base(width, margins, context)
    {
        this.index = index;
    }

    public int GetIndex()
    {
        return index;
    }

    /// <summary>
    /// Creates an element for this row through DrawingFactory.cayk(), then positions it below the
    /// previous item.
    /// </summary>
    public GroupElement CreateAndPlace()
    {
        GroupElement element = DrawingFactory.cayk().__nc74ddba68ccefde4d8877e92(this);
        PlaceBelowPrevious(element);
        return element;
    }

    /// <summary>
    /// The x position is taken before the base call, and the bounds are read again afterwards.
    /// Example: bounds X 10, offset 5, bounds Y 40 and placed height 12 give the anchor (15, 52).
    /// </summary>
    public override AnnotationBase PlaceBelowPrevious(AnnotationBase item)
    {
        RectangleF bounds = __n7180b148df5cc8e3dfd610bb();
        float x = bounds.X + __n5ec7aac8a138d1ab65aabf69();
        AnnotationBase placed = base.PlaceBelowPrevious(item);
        PointF anchor = new PointF(x, __n7180b148df5cc8e3dfd610bb().Y + placed.__n4b9d7ac4fde589550bc03fb9().Height);
        placed.__n8d1c67a46f66daa7f9065b5d(anchor);
        return placed;
    }

    /// <summary>
    /// Returns 0 for an empty row, and items with negative height never raise it.
    /// </summary>
    public override float MaxItemHeight()
    {
        float height = 0.0f;
        foreach (AnnotationBase item in this)
        {
            if (item.__n4b9d7ac4fde589550bc03fb9().Height > height)
            {
                height = item.__n4b9d7ac4fde589550bc03fb9().Height;
            }
        }

        return height;
    }
}

/// <summary>
/// A value rule that does nothing.
/// </summary>
internal sealed class EmptyValueRule : ResourceBase
{
    public EmptyValueRule(string key, ActionBase3 owner)
    {
        ancq = key;
        anco = owner;
    }

    public override void Evaluate()
    {
    }

    public override void ApplyTo(ActionBase3 target)
    {
    }
}

/// <summary>
/// Tracks laid-out lines of a page and maps offsets onto them.
/// </summary>
internal sealed class LineCursor
{
    /// <summary>
    /// Line numbers are absolute; the slot in lines is the line number minus firstLineNumber, which
    /// comes from page.cieg().
    /// </summary>
    private int firstLineNumber;
    private int rangeStart;
    private int rangeOffset;
    private bool overflow;
    private DocumentProcessor2 processor;
    private FixedPageNode page;
    private List<LayoutContainer> lines = new List<LayoutContainer>();
    /// <summary>
    /// In these fields, -1 means no caret line, no caret slot, or nothing cached.
    /// </summary>
    private int caretLine = -1;
    private int caretLineSlot = -1;
    private int cachedOffset = -1;
    private int cachedSpacing = -1;

    public LineCursor(DocumentProcessor2 processor, FixedPageNode page)
    {
        this.processor = processor;
        this.page = page;
        firstLineNumber = page.cieg();
    }

    public static int ModeAbsolute = 0;
    public static int ModeRelative = 1;

    public void SetRange(int start, int offset, bool overflow)
    {
        rangeStart = start - firstLineNumber + 1;
        rangeOffset = offset;
        this.overflow = overflow;
        cachedOffset = -1;
        cachedSpacing = -1;
    }

    public void SetCaretLine(int line)
    {
        caretLine = line;
    }

    public int MapOffset(int offset)
    {
        if (cachedOffset == offset)
        {
            return cachedSpacing;
        }

        int remaining = offset;
        int lineNumber = 0;
        int column = rangeOffset;
        LayoutContainer line = GetLine(false, lineNumber, ModeRelative);
        for (; remaining > 0; remaining--)
        {
            column++;
            if (column >= line.GetLayout().duzp().ghpu())
            {
                column = 0;
                lineNumber++;
                line = GetLine(false, lineNumber, ModeRelative);
            }
        }

        cachedOffset = offset;
        cachedSpacing = line.GetLayout().duzn().bjiy();
        return cachedSpacing;
    }

    private int[] GetSegment(int offset)
    {
        int length = 0;
        int position = rangeOffset + offset;
        int lineNumber = -1;
        do
        {
            position -= length;
            lineNumber++;
            LayoutContainer line = GetLine(false, lineNumber, ModeRelative);
            length = line.GetLayout().duzp().ghpu();
        }
        while (position >= length);
        int[] segment = new int[2];
        segment[0] = position;
        segment[1] = length;
        return segment;
    }

    /// <summary>
    /// Uses the same walk as GetSegment, but returns 0 unless the position is the last column of
    /// its line. In that case it returns this line's anup minus the next line's anup, which may
    /// create that next line.
    /// </summary>
    public int GetSegmentSpacing(int offset)
    {
        int length = 0;
        int position = rangeOffset + offset;
        int lineNumber = -1;
        LayoutContainer line;
        do
        {
            position -= length;
            lineNumber++;
            line = GetLine(false, lineNumber, ModeRelative);
            length = line.GetLayout().duzp().ghpu();
        }
        while (position >= length);
        if (position + 1 < length)
        {
            return 0;
        }

        LayoutContainer next = GetLine(false, lineNumber + 1, ModeRelative);
        return line.GetLayout().duzn().anup() - next.GetLayout().duzn().anup();
    }

    /// <summary>
    /// True when the offset lands on the last column of its line.
    /// </summary>
    internal bool IsLineEnd(int offset)
    {
        int[] segment = GetSegment(offset);
        return segment[0] == segment[1] - 1;
    }

    /// <summary>
    /// Returns the offset at which the last line reached before offset begins. Example: rangeOffset
    /// 2, length 4 and offset 5: the wrap happens at position 2, so 2 is returned; offset 0 returns
    /// 0.
    /// </summary>
    public int GetLineIndexAt(int offset)
    {
        int result = 0;
        int position = 0;
        int lineNumber = 0;
        int column = rangeOffset;
        LayoutContainer line = GetLine(false, lineNumber, ModeRelative);
        for (; position < offset; position++)
        {
            if (column >= line.GetLayout().duzp().ghpu())
            {
                column = 0;
                lineNumber++;
                line = GetLine(false, lineNumber, ModeRelative);
                result = position;
            }

            column++;
        }

        return result;
    }

    public LayoutContainer GetLine(bool flag, int lineNumber, int mode)
    {
        if (mode == ModeAbsolute)
        {
            return GetLine(flag, lineNumber);
        }

        if (mode == ModeRelative)
        {
            int absolute = rangeStart + lineNumber;
            absolute += firstLineNumber - 1;
            return GetLine(flag, absolute);
        }

        // Any mode other than the two constants throws, with the mode appended to the message.
        throw new InvalidOperationException(StringTable5.Lookup(-843828744) + mode);
    }

    /// <summary>
    /// Lines are created on demand up to the requested slot. A line is rebuilt when its duzm flag
    /// differs from the request, when it is the caret line but another slot is remembered, or when
    /// it is not the caret line while any caret slot is remembered. A line number below
    /// firstLineNumber gives a negative slot, which the list indexer rejects.
    /// </summary>
    internal LayoutContainer GetLine(bool flag, int lineNumber)
    {
        bool isCaret = caretLine >= 0 && lineNumber == caretLine;
        int slot = lineNumber - firstLineNumber;
        while (slot >= lines.Count)
        {
            // Each filler line gets the requested flag, and each is marked as caret only by its
            // own number.
            CreateLine(firstLineNumber + lines.Count, flag, caretLine >= 0 && firstLineNumber + lines.Count == caretLine, overflow);
        }

        LayoutContainer line = lines[slot];
        bool rebuild = false;
        if (line.GetLayout().duzm() != flag)
        {
            rebuild = true;
        }

        if (isCaret && caretLineSlot != slot || !isCaret && caretLineSlot >= 0)
        {
            rebuild = true;
            caretLineSlot = isCaret ? slot : -1;
        }

        if (rebuild)
        {
            // Removes this slot and all later ones, so CreateLine's append puts the new line back
            // at index slot and slots stay contiguous.
            TrimLines(slot);
            line = CreateLine(lineNumber, flag, isCaret, overflow);
        }

        return line;
    }

    private void TrimLines(int slot)
    {
        while (slot < lines.Count)
        {
            lines.RemoveAt(lines.Count - 1);
            // Called once for each removed line.
            page.AllowsFirstPage();
        }
    }

    /// <summary>
    /// Always appends to the end, so the caller must make lines.Count equal the slot first. It
    /// picks the master page from the first-line, caret and flag status, gives the line a fresh id
    /// from the processor, and links it to the master data and the page.
    /// </summary>
    private LayoutContainer CreateLine(int lineNumber, bool flag, bool isCaret, bool overflow)
    {
        string name = page.cieh(lineNumber);
        bool isFirst = firstLineNumber == lineNumber;
        MasterReference master = page.SelectMasterPage(lineNumber, isFirst, isCaret, flag);
        LayoutContainer line = new LayoutContainer(master, lineNumber, name, flag, overflow);
        line.GetLayout().duyz(processor.NextId());
        line.GetLayout().cjni(master.bnsn());
        line.GetLayout().duzt(page);
        lines.Add(line);
        return line;
    }
}

/// <summary>
/// Collects sibling tokens into a value list.
/// </summary>
internal sealed class SiblingCollector : CodecBase
{
    private static Registry2<CssValue> registry;

    /// <summary>
    /// The registry is filled with its single entry once, when the type initializes.
    /// </summary>
    static SiblingCollector()
    {
        registry = new Registry2<CssValue>();
        registry.guzc(StringTable5.Lookup(-844740210), Registry6.Defaults.emyp);
    }

    public override string Label()
    {
        return StringTable5.Lookup(-844956692);
    }

    public override ValueKind3 Kind()
    {
        return ValueKind3.ValueList;
    }

    public override bool IsHidden()
    {
        return false;
    }

    public override CssValue CreateDefault()
    {
        return new ValueList(new CssValue[] { Registry6.Defaults.emxo });
    }

    public override Registry2<CssValue> Registry()
    {
        return registry;
    }

    /// <summary>
    /// Parses the token and every following sibling with the base logic and appends each result; a
    /// null token gives an empty list.
    /// </summary>
    public override CssValue CollectSiblings(Token4 token, ParseContext context)
    {
        ValueList list = new ValueList();
        for (; token != null; token = token.__n9974b8eb284b77717ada0960())
        {
            list.hbeh(base.CollectSiblings(token, context));
        }

        return list;
    }
}

/// <summary>
/// A list of style values that can be written out and simplified.
/// </summary>
internal sealed class CssValueList2 : ColorValueBase2
{
    private ValueCollection2 values;
    internal bool suppressBraces;
    protected bool isNested;

    public CssValueList2(params CssValue2[] items) : base(default(soq))
    {
        // Each item is passed through CssValue2.dhnp before it is stored; a null array makes
        // Select throw ArgumentNullException.
        CssValue2[] copies = items.Select(item => CssValue2.dhnp(item)).ToArray();
        values = new ValueCollection2(copies);
    }

    public override ValueCollection2 Values
    {
        get
        {
            return values;
        }
    }

    public override string CSSText
    {
        get
        {
            // An empty list yields an empty string. Otherwise the output is an opening string
            // chosen by isNested (unless suppressBraces is set), the first item, each later item
            // after one of two separators, and a closing string.
            using (StringWriter writer = new StringWriter())
            {
                CssSerializer serializer = new CssSerializer();
                if (Values.__n64eb089132e564ee1e3fe61e() != 0)
                {
                    if (!suppressBraces)
                    {
                        writer.Write(isNested ? StringTable5.Lookup(-844758401) : StringTable5.Lookup(-844951212));
                    }

                    if (Values.__n64eb089132e564ee1e3fe61e() > 0)
                    {
                        CssValueList2 nested = Values[0] as CssValueList2;
                        if (nested != null)
                        {
                            // Marking a nested list changes its state permanently, so it later
                            // writes the nested opening string even on its own.
                            nested.isNested = true;
                        }

                        serializer.__nd8419cefb82214596d461213(Values[0], writer);
                        for (int i = 1; i < Values.__n64eb089132e564ee1e3fe61e(); i++)
                        {
                            CssValue2 item = Values[i];
                            nested = item as CssValueList2;
                            if (nested != null)
                            {
                                nested.isNested = true;
                            }

                            if (RequiresAlternateSeparator(item))
                            {
                                writer.Write(StringTable5.Lookup(-844756260));
                                serializer.__nd8419cefb82214596d461213(item, writer);
                            }
                            else
                            {
                                writer.Write(StringTable5.Lookup(-844766792));
                                serializer.__nd8419cefb82214596d461213(item, writer);
                            }
                        }

                        if (!suppressBraces)
                        {
                            writer.Write(StringTable5.Lookup(-844758521));
                        }
                    }
                }

                return writer.GetStringBuilder().ToString();
            }
        }
    }

    /// <summary>
    /// Simplifies every item first. An empty list throws at simplified[0], and reading CSSText
    /// there also marks any nested lists.
    /// </summary>
    public override CssValue2 Simplify(ResolverBase resolver, StyleContext2 context)
    {
        List<CssValue2> simplified = new List<CssValue2>();
        List<CssValue2> merged = new List<CssValue2>();
        foreach (CssValue2 value in Values)
        {
            simplified.Add(value.Simplify(resolver, context));
        }

        _ = simplified[0].CSSText;
        // When every item is numeric, values are summed per eocr key in first-appearance order.
        // Example: (2, k1), (3, k1), (4, k2) become a list of (5, k1) and (4, k2), while (2, k1),
        // (3, k1) alone return the bare number (5, k1).
        if (simplified.All(item => item is NumericValue4))
        {
            foreach (IGrouping<ushort, NumericValue4> group in simplified.Cast<NumericValue4>().GroupBy(item => item.eocr()).ToList())
            {
                List<NumericValue4> numbers = group.ToList();
                float sum = CollectionExtensions3.HasItems(numbers) ? numbers[0].eocp() : 0f;
                for (int i = 1; i < numbers.Count(); i++)
                {
                    sum += numbers[i].eocp();
                }

                merged.Add(new NumericValue4(sum, group.Key));
            }

            if (merged.Count == 1 && merged[0] is NumericValue4)
            {
                return merged[0];
            }

            return new CssValueList2(merged.ToArray());
        }

        return new CssValueList2(simplified.ToArray());
    }

    /// <summary>
    /// The alternate separator is used before a jes value or a numeric value whose
    /// __n46fe45048aebd2d79526922d(1) is negative.
    /// </summary>
    private bool RequiresAlternateSeparator(CssValue2 value)
    {
        if (value is jes)
        {
            return true;
        }

        if (value is NumericValue4 && value.__n46fe45048aebd2d79526922d(1) < 0f)
        {
            return true;
        }

        return false;
    }
}
