/*
 * Gathers several independent helpers that share no state. An abstract base routes untyped
 * equality and cloning to typed members. A static routine copies a rectangular byte window out of
 * a source buffer and repeats edge rows and columns wherever the window extends past the source.
 * Other classes convert attribute values into style values, expose a fixed keyword table, parse
 * prefixed directives, lay out equal-width columns, filter elements by name, and print a stream of
 * items one line each with escaped text. A pixel decoder maps raw samples through a decode map and
 * color model, caching the last converted pixel and skipping color-keyed ones; a grayscale
 * subclass builds its palette, and byte helpers split and read buffers.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;

/// <summary>
/// Base for values that can be copied and compared; subclasses supply Next, Copy and the typed
/// Equals, and the untyped overloads route to them.
/// </summary>
internal abstract class EquatableValue<T> : izy, adi<T>, IVersionInfo, ICounter2, ICopyable<T>, ICloneable, IEquatable<T>
{
    public abstract int Next();

    public abstract T Copy();

    public abstract bool Equals(T obj);

    /// <summary>
    /// The untyped clone returns whatever Copy produces, so the two never diverge.
    /// </summary>
    object ICloneable.Clone()
    {
        return Copy();
    }

    public override bool Equals(object obj)
    {
        // A reference match returns early. An object that is not a T gives false; any other is
        // cast to T and compared with the typed Equals.
        if (this == obj)
            return true;
        // A null argument passes this test and reaches the cast, so for a reference-type T the
        // typed Equals receives null and has to handle it.
        if (obj != null && !(obj is T))
            return false;
        return Equals((T)obj);
    }
}

internal static class RowPadding
{
    /// <summary>
    /// Fills height rows of destination, spaced destinationStride bytes apart, from source starting
    /// at sourceOffset, which must point at the source byte for column x of row y even when that
    /// position lies outside the source. Window rows and columns outside the sourceWidth by
    /// sourceHeight area are filled by repeating the nearest edge row or column, so the whole
    /// window is written.
    /// </summary>
    public static void PadRows(byte[] destination, int sourceOffset, IByteBuffer source, int destinationStride, int sourceStride, int width, int height, int x, int y, int sourceWidth, int sourceHeight)
    {
        int destinationOffset = 0;
        // A window lying wholly below the source is slid up so its first row sits on the last
        // source row, and the offset moves with it: sourceHeight 10 and y 12 move the offset back
        // 3 strides and set y to 9. The next branch does the same for a window wholly above, so
        // that its last row lands on source row 0.
        if (y >= sourceHeight)
        {
            sourceOffset += (sourceHeight - 1 - y) * sourceStride;
            y = sourceHeight - 1;
        }
        else if (y <= -height)
        {
            sourceOffset += (1 - height - y) * sourceStride;
            y = 1 - height;
        }
        // The same clamping horizontally, in single bytes rather than strides, so at least one
        // source column overlaps the window.
        if (x >= sourceWidth)
        {
            sourceOffset += sourceWidth - 1 - x;
            x = sourceWidth - 1;
        }
        else if (x <= -width)
        {
            sourceOffset += 1 - width - x;
            x = 1 - width;
        }
        int row;
        int column;
        int left;
        byte[] line;
        int right;
        // The loops below treat top and left as the number of window rows and columns before the
        // source begins, and bottom and right as the first window row and column past its end.
        int top = dyg.bkee(0, -y);
        left = dyg.bkee(0, -x);
        int bottom = dyg.bkef(height, sourceHeight - y);
        right = dyg.bkef(width, sourceWidth - x);
        // sourceWidth is reused from here on as the byte count of the overlapping span copied for
        // each row.
        sourceWidth = right - left;
        // Skip the rows and columns before the source so sourceOffset points at the first byte
        // actually inside it; the destination moves by left only, because the rows above the
        // source still start at destination row 0.
        sourceOffset += top * sourceStride + left;
        destinationOffset += left;
        row = 0;
        // Rows above the source copy the first overlapping row without moving sourceOffset, which
        // repeats it.
        for (; row < top; row++)
        {
            fpi.bxsn(source, sourceOffset, destination, destinationOffset, sourceWidth);
            destinationOffset += destinationStride;
        }
        for (; row < bottom; row++)
        {
            fpi.bxsn(source, sourceOffset, destination, destinationOffset, sourceWidth);
            sourceOffset += sourceStride;
            destinationOffset += destinationStride;
        }
        // Step back to the last copied row so the rows below the source repeat it.
        sourceOffset -= sourceStride;
        for (; row < height; row++)
        {
            fpi.bxsn(source, sourceOffset, destination, destinationOffset, sourceWidth);
            destinationOffset += destinationStride;
        }
        // Rewind to the start of destination row 0 so the columns on each side of the copied span
        // can be filled in every row.
        destinationOffset -= height * destinationStride + left;
        // height is consumed as the row counter. Columns before left take the byte at left and
        // columns from right on take the byte at right - 1 in the same row, both already copied
        // above.
        while (height-- != 0)
        {
            line = destination;
            column = 0;
            for (; column < left; column++)
                line[destinationOffset + column] = line[destinationOffset + left];
            column = right;
            for (; column < width; column++)
                line[destinationOffset + column] = line[destinationOffset + right - 1];
            destinationOffset += destinationStride;
        }
    }

    public static void Unused(IByteBuffer source, int offset, int count, int stride)
    {
    }
}

/// <summary>
/// Copies selected attributes into a style declaration; the key list is fixed at construction and
/// processed in the given order.
/// </summary>
internal sealed class RequiredKeysValidator : IAttributeVisitor
{
    private readonly string[] keys;

    public RequiredKeysValidator(params string[] keys)
    {
        this.keys = keys;
    }

    public void Visit(AttributeContext context, CssStyleDeclaration style)
    {
        foreach (string key in keys)
        {
            // Only keys the context reports through gknu are read. The converted value is set on
            // the style only when fopo on the result is false, and the rri wrapping it gets 2 or 5
            // according to frpp on the converted value.
            if (context.gknu(key))
            {
                vgc<vvm> result = qqr.eige.__nf65ee755d11d596ac0efd141(context.gkno(key));
                if (!result.fopo())
                    style.SetValue(key, (CssValue)(result.fopq().frpp() ? new rri(result.fopq().frpn(), 2) : new rri(result.fopq().frpn(), 5)), default(bool?));
            }
        }
    }
}

/// <summary>
/// Supplies a fixed four-entry table of keyword values, with the first entry's value as the default
/// and IsOptional false.
/// </summary>
internal sealed class ScalarTagRules : KeywordSource
{
    private static LookupTable<CssValue> allowedValues;

    /// <summary>
    /// The table is built once per process and shared by every instance; the accessor at the end
    /// returns this same object, so changes made through it reach all users.
    /// </summary>
    static ScalarTagRules()
    {
        allowedValues = new LookupTable<CssValue>();
        allowedValues.fixg(StringTable2.GetString2(2122314682), Defaults2.rbu.elet);
        allowedValues.fixg(StringTable2.GetString2(2122288108), Defaults2.rbu.elex);
        allowedValues.fixg(StringTable2.GetString2(2122294056), Defaults2.rbu.elfe);
        allowedValues.fixg(StringTable2.GetString2(2122033848), Defaults2.rbu.elkl);
    }

    [SpecialName]
    public override string TagName()
    {
        return StringTable2.GetString2(2122293296);
    }

    [SpecialName]
    public override ValueKind Kind()
    {
        return (ValueKind)74;
    }

    [SpecialName]
    public override bool IsOptional()
    {
        return false;
    }

    public override CssValue DefaultValue()
    {
        return Defaults2.rbu.elet;
    }

    public override LookupTable<CssValue> __nb4bf8896860c16dec4ace73c()
    {
        return allowedValues;
    }
}

/// <summary>
/// Handles text that begins with either of two prefixes and registers itself under both.
/// </summary>
internal sealed class DirectiveParser : Handler
{
    private static readonly string[] prefixes;

    static DirectiveParser()
    {
        string[] values = new string[2];
        values[0] = StringTable2.GetString2(2121076937);
        values[1] = StringTable2.GetString2(2121077559);
        prefixes = values;
    }

    /// <summary>
    /// Prefixes are tried in array order and the first match wins, so if one prefix began with the
    /// other the earlier entry would take precedence; text with no matching prefix gives null.
    /// </summary>
    public static string FindPrefix(string text)
    {
        foreach (string prefix in prefixes)
        {
            if (text.StartsWith(prefix))
                return prefix;
        }
        return null;
    }

    public override bool HasPrefix(string text)
    {
        return FindPrefix(text) != null;
    }

    /// <summary>
    /// Callers are expected to check HasPrefix first: with no match, prefix is null and reading its
    /// Length throws.
    /// </summary>
    public override Element4 ParseDirective(string text)
    {
        string prefix = FindPrefix(text);
        string rest = text.Substring(prefix.Length);
        // rest is passed by reference and used again below. Exactly one part must come back; any
        // other count raises vxo with the prefix at the start of its message.
        List<string> parts = Scheduler.__n66c0953b5538f887126bbedd(ref rest, LengthParser.ssr.fads);
        if (parts.Count != 1)
            throw new vxo(prefix + StringTable2.GetString2(2121077541));
        // The second argument is true for the second prefix, or any prefix beginning with it,
        // which is how the two forms are told apart.
        Engine.__nafe0ad9a2af828d036a2ae1e(LengthParser.facp(parts[0].Trim()), prefix.StartsWith(StringTable2.GetString2(2121077559)));
        __n6d05ccfea8f920c10f484b63(LengthParser.facr(rest));
        // The parse works only through side effects and never produces an element.
        return null;
    }

    /// <summary>
    /// Dictionary.Add throws if either prefix is already registered, so this can run only once per
    /// dictionary.
    /// </summary>
    internal override void __nfad59f3d34e4d035fe07af8f(Dictionary<string, Handler> handlers)
    {
        foreach (string prefix in prefixes)
            handlers.Add(prefix, this);
    }
}

/// <summary>
/// Splits a fixed width into columnCount equal columns separated by gap and keeps a cursor over
/// them that only moves forward.
/// </summary>
internal sealed class ColumnGroup : AttachTarget
{
    private List<aasd> columns;
    private int columnCount;
    private int gap;
    private int columnWidth;
    private int currentIndex;

    /// <summary>
    /// Base state is set first, then the width is stored in the inherited cjjz, which CreateColumns
    /// reads.
    /// </summary>
    public ColumnGroup(int columnCount, int gap, int width)
    {
        cjlf(rii.ensg, true);
        this.columnCount = columnCount;
        this.gap = gap;
        cjjz = width;
        currentIndex = 0;
        CreateColumns();
    }

    private void CreateColumns()
    {
        columns = new List<aasd>(columnCount);
        // Integer division drops any remainder: width 500, 3 columns and gap 10 give (500 - 20) /
        // 3 = 160, and width 502 gives 160 as well; a columnCount of 0 throws
        // DivideByZeroException.
        columnWidth = (cjjz - (columnCount - 1) * gap) / columnCount;
        for (int i = 0; i < columnCount; i++)
        {
            aasd column = new aasd(columnWidth);
            columns.Add(column);
        }
    }

    public int ColumnCount()
    {
        return columnCount;
    }

    public int ColumnWidth()
    {
        return columnWidth;
    }

    public int GetWidth()
    {
        return __n20e605a0167f1b68b485c3f5();
    }

    /// <summary>
    /// Valid indices run from 0 to columnCount - 1; anything else raises ArgumentException whose
    /// message includes the index and the highest valid index.
    /// </summary>
    public aasd GetColumn(int index)
    {
        if (index >= 0 && index < columnCount)
            return columns[index];
        throw new ArgumentException(string.Concat(new object[]
        {
            StringTable2.GetString2(2121169551),
            index,
            StringTable2.GetString2(2121169644),
            columnCount - 1,
            StringTable2.GetString2(2121169606)
        }));
    }

    public aasd Current()
    {
        return GetColumn(currentIndex);
    }

    public int CurrentIndex()
    {
        return currentIndex;
    }

    /// <summary>
    /// The cursor starts at 0 and advances by one per call. Calling past the last column throws
    /// InvalidOperationException rather than wrapping, and nothing here moves the cursor back.
    /// </summary>
    public aasd MoveNext()
    {
        if (HasNext())
        {
            currentIndex++;
            return GetColumn(currentIndex);
        }
        throw new InvalidOperationException(StringTable2.GetString2(2121170232));
    }

    public bool HasNext()
    {
        // With 3 columns this is true at indices 0 and 1 and false at 2.
        return currentIndex < columnCount - 1;
    }

    /// <summary>
    /// Stores the largest cjko value among the columns in the inherited cjka.
    /// </summary>
    public void UpdateMaxWidth()
    {
        int maxWidth = int.MinValue;
        for (int i = 0; i < columnCount; i++)
            maxWidth = Math.Max(maxWidth, GetColumn(i).cjko());
        cjka = maxWidth;
    }

    /// <summary>
    /// Sums the sizes of every column's cqvp collection, treating a null column or collection as
    /// empty, so the group counts as empty only when no column holds anything.
    /// </summary>
    public bool IsEmpty()
    {
        int count = 0;
        for (int i = 0; i < ColumnCount(); i++)
        {
            aasd column = GetColumn(i);
            if (column != null && column.cqvp() != null)
                count += column.cqvp().Count;
        }
        return count == 0;
    }

    /// <summary>
    /// The group and every column receive the same call: cjkp(1) when the layout's flow kind is
    /// relative align, cjkq otherwise.
    /// </summary>
    public override void ApplyRelativeAlign(IPageLayout2 layout)
    {
        FlowKind kind = (FlowKind)layout.GetTertiary().bkbl();
        if (kind == FlowKind.PR_RELATIVE_ALIGN)
        {
            cjkp(1);
            foreach (aasd column in columns)
                column.cjkp(1);
        }
        else
        {
            cjkq();
            foreach (aasd column in columns)
                column.cjkq();
        }
    }

    public override string ToString()
    {
        StringBuilder text = new StringBuilder(base.ToString());
        // A single-column group prints only the base text; the extra fields are appended only for
        // two or more columns.
        if (columnCount > 1)
        {
            text.Append(StringTable2.GetString2(2121170188)).Append(columnCount);
            text.Append(StringTable2.GetString2(2121170302)).Append(columnWidth);
            text.Append(StringTable2.GetString2(2121170256)).Append(currentIndex);
            text.Append('}');
        }
        return text.ToString();
    }
}

/// <summary>
/// Accepts an element only when the first child of cluw() has node type 1 and its looked-up name
/// equals one of the configured names; other children are never examined.
/// </summary>
internal sealed class ElementTypeFilter : ElementFilterBase<AttributeSet>
{
    private readonly ElementName[] names;

    public ElementTypeFilter(params ElementName[] names)
    {
        this.names = names;
    }

    public override bool Matches(AttributeSet element)
    {
        if (element.cluw().FirstChild.NodeType == 1)
        {
            AttributeContext context = (AttributeContext)(object)element.cluw().FirstChild;
            foreach (ElementName name in names)
            {
                if (ElementLookup.cngs(context).bsmj.Equals(name))
                    return true;
            }
        }
        return false;
    }
}

/// <summary>
/// Writes one text line for each item taken from the source, naming the item's kind followed by its
/// details.
/// </summary>
internal sealed class NodeWriter
{
    private readonly IHasSource source;

    /// <summary>
    /// A null source is rejected here, so WriteNodes uses it without checks.
    /// </summary>
    public NodeWriter(IHasSource source)
    {
        if (source != null)
        {
            this.source = source;
            return;
        }
        throw new ArgumentNullException(StringTable2.GetString2(2121064506));
    }

    public void WriteNodes(TextWriter writer)
    {
        // Nothing in this loop advances the source; it stops only when IsReady reports false. Each
        // pass ends with WriteLine, so an item matching none of the types below yields an empty
        // line.
        while (source.IsReady())
        {
            // GetSource is queried again for each type test, and the first matching type decides
            // the output.
            ore marker = source.GetSource() as ore;
            if (marker != null)
            {
                writer.Write(StringTable2.GetString2(2121064485));
                writer.Write((object)marker.dycd());
            }
            else
            {
                DocumentEndEvent documentEnd = source.GetSource() as DocumentEndEvent;
                if (documentEnd != null)
                {
                    writer.Write(StringTable2.GetString2(2121064466));
                    if (!documentEnd.GetImplicit())
                        writer.Write(StringTable2.GetString2(2121761642));
                }
                else
                {
                    ljn documentStart = source.GetSource() as ljn;
                    if (documentStart != null)
                    {
                        writer.Write(StringTable2.GetString2(2121064477));
                        if (!documentStart.dcsv())
                            writer.Write(StringTable2.GetString2(2121064456));
                    }
                    else if (source.GetSource() is quh)
                    {
                        writer.Write(StringTable2.GetString2(2121064563));
                    }
                    else
                    {
                        saz alias = source.GetSource() as saz;
                        if (alias != null)
                        {
                            writer.Write(StringTable2.GetString2(2121064574));
                            WriteProperties(writer, alias);
                        }
                        else
                        {
                            seb scalar = source.GetSource() as seb;
                            if (scalar != null)
                            {
                                writer.Write(StringTable2.GetString2(2121064553));
                                WriteProperties(writer, scalar);
                                // The scalar's style selects one of five markers, with the default
                                // branch covering any other style.
                                switch (scalar.ewnc())
                                {
                                    case ScalarStyle.DoubleQuoted:
                                        writer.Write(StringTable2.GetString2(2121484129));
                                        break;
                                    case ScalarStyle.SingleQuoted:
                                        writer.Write(StringTable2.GetString2(2121064532));
                                        break;
                                    case ScalarStyle.Folded:
                                        writer.Write(StringTable2.GetString2(2121064541));
                                        break;
                                    case ScalarStyle.Literal:
                                        writer.Write(StringTable2.GetString2(2121064518));
                                        break;
                                    default:
                                        writer.Write(StringTable2.GetString2(2121064527));
                                        break;
                                }
                                string value = scalar.ewna();
                                // Backspace, tab, line feed, carriage return and backslash are
                                // written as escape strings, so line feeds and carriage returns
                                // never reach the output raw; continue skips writing the raw
                                // character.
                                for (int index = 0; index < value.Length; index++)
                                {
                                    char character = value[index];
                                    switch (character)
                                    {
                                        case '\b':
                                            writer.Write(StringTable2.GetString2(2122058003));
                                            continue;
                                        case '\t':
                                            writer.Write(StringTable2.GetString2(2122304816));
                                            continue;
                                        case '\n':
                                            writer.Write(StringTable2.GetString2(2122304199));
                                            continue;
                                        case '\r':
                                            writer.Write(StringTable2.GetString2(2122304825));
                                            continue;
                                        case '\\':
                                            writer.Write(StringTable2.GetString2(2122278373));
                                            continue;
                                    }
                                    writer.Write(character);
                                }
                            }
                            else if (source.GetSource() is zkz)
                            {
                                writer.Write(StringTable2.GetString2(2121064632));
                            }
                            else
                            {
                                joe sequenceStart = source.GetSource() as joe;
                                if (sequenceStart != null)
                                {
                                    writer.Write(StringTable2.GetString2(2121064611));
                                    WriteProperties(writer, sequenceStart);
                                }
                                else if (source.GetSource() is sxa)
                                {
                                    writer.Write(StringTable2.GetString2(2121064622));
                                }
                                else if (source.GetSource() is vaz)
                                {
                                    writer.Write(StringTable2.GetString2(2121064601));
                                }
                            }
                        }
                    }
                }
            }
            writer.WriteLine();
        }
    }

    /// <summary>
    /// Anchor and tag are written only when gpmp and bznl, respectively, return false; the tag text
    /// is wrapped between two fixed strings.
    /// </summary>
    private void WriteProperties(TextWriter writer, rxp node)
    {
        zzs anchor = node.evia();
        if (!anchor.gpmp())
        {
            writer.Write(StringTable2.GetString2(2121064580));
            writer.Write((object)node.evia());
        }
        gbg tag = node.evic();
        if (!tag.bznl())
        {
            writer.Write(StringTable2.GetString2(2121064589));
            writer.Write(tag.bznk());
            writer.Write(StringTable2.GetString2(2122307285));
        }
    }
}

/// <summary>
/// Converts raw image samples to output pixels. Each sample goes through the decode map and color
/// model, is passed to ProcessPixel with an alpha, and is dropped when it falls in the color-key
/// ranges held by overlay; subclasses supply the byte conversion.
/// </summary>
internal abstract class BitmapRowDecoder : MaskedBitmapReader, PixelWriter
{
    protected ImageBase info;
    protected ImageBase.gcn decodeMap;
    protected ColorSpace2 colorModel;
    protected int bitDepth;
    protected int channelCount;
    protected double[] samples;
    protected int bytesPerPixel;
    /// <summary>
    /// lastPixel keeps a private copy of the most recently converted pixel, because the subclass
    /// conversions may return one shared buffer that the next conversion overwrites.
    /// </summary>
    protected byte[] lastPixel;
    protected bool isMasked;
    private bool hasAlpha;
    private bool convertDirectly;
    protected byte[] pixelBuffer;
    protected bool isCustomColorant;

    protected abstract byte[] ConvertToBytes(double[] values);

    protected abstract byte[] ConvertToBytes(ushort[] values);

    protected double[] colorSamples = new double[3];
    /// <summary>
    /// lastSample and isFirstPixel form a one-entry cache that DecodeBits and DecodeRow share and
    /// keep across calls, so consecutive equal single-channel samples reuse lastPixel. isFirstPixel
    /// forces the first sample to be converted whatever lastSample holds.
    /// </summary>
    protected ushort lastSample = 255;
    protected bool isFirstPixel = true;

    public BitmapRowDecoder(ImageBase image, int width, int height, int depth, PixelFormat pixelFormat, IReaderSource reader, IMatrixSource2 matrix, IReaderWriter mask, double resolutionX, double resolutionY)
        : base(width, height, depth, pixelFormat, reader, matrix, mask, resolutionX, resolutionY)
    {
        info = image;
        decodeMap = info.bzre();
        // The inherited isModified flag is raised only when this object exists and its check
        // returns true.
        if (info.__n3c73cca549e80de83a8b6d9a() != null)
        {
            if (info.__n3c73cca549e80de83a8b6d9a().__n4c1912e5b7ede2c4b735fc37())
                isModified = true;
        }
        colorModel = info.__nb86060211b13baf5eac9701f();
        channelCount = image.__nb86060211b13baf5eac9701f().__n5ae9b3e17615226a612c2405();
        // A component count that differs from image.bzrg() is taken to mean an extra component,
        // which DecodeRow reads as alpha from the last value.
        if (channelCount != image.bzrg())
            hasAlpha = true;
        bitDepth = image.__nb3fb8c73d911539f7a7041c3().__na3af4b25afd9c21d4072bfd9();
        samples = new double[channelCount];
        // Indexed formats write one byte per pixel and every other format three, which also sizes
        // lastPixel.
        if (GetPixelFormat() == PixelFormat.Format1bppIndexed || GetPixelFormat() == PixelFormat.Format8bppIndexed)
            bytesPerPixel = 1;
        else
            bytesPerPixel = 3;
        lastPixel = new byte[bytesPerPixel];
        DetectColorModel();
    }

    private void DetectColorModel()
    {
        // Direct conversion skips the decode map and hands raw ushort samples to the color model.
        // It is chosen only when decodeMap.bzrt() holds, the depth is not 1, and the model is hsa,
        // lek, or a zhw whose gmjj is hsa.
        if (decodeMap.bzrt() && bitDepth != 1)
        {
            if (colorModel is hsa || colorModel is lek)
            {
                convertDirectly = true;
            }
            else
            {
                zhw indexed = colorModel as zhw;
                if (indexed != null)
                {
                    if (indexed.gmjj() is hsa)
                        convertDirectly = true;
                }
            }
        }
        // For an epf whose component model is hsa, isCustomColorant is true unless the image's
        // value prints as one fixed string; a missing value counts as custom.
        epf separation = colorModel as epf;
        if (separation != null && separation.__n67f6fb0f1681c30752ec483b() is hsa)
        {
            if (info.__n3af7bc872e85902244bbb936() != null)
            {
                isCustomColorant = info.__n3af7bc872e85902244bbb936().ToString() != StringTable2.GetString2(2121797983);
                return;
            }
            isCustomColorant = true;
        }
    }

    /// <summary>
    /// Reads bits from startBit down to 8 - bitCount, most significant first, one pixel per bit at
    /// consecutive x: startBit 7 with bitCount 8 covers bits 7 to 0, eight pixels. Each bit is
    /// decoded through channel 0 of the decode map.
    /// </summary>
    public void DecodeBits(byte value, int startBit, int bitCount, int x, byte[] row, byte[] alpha)
    {
        for (int bit = startBit; bit >= 8 - bitCount; bit--)
        {
            ushort sample = (ushort)((value & 1 << bit) >> bit);
            if (sample != lastSample || isFirstPixel)
            {
                isFirstPixel = false;
                isMasked = false;
                lastSample = sample;
                // A pixel is color-keyed when its sample lies within the first two overlay buffer
                // values inclusive; keyed pixels are never passed to ProcessPixel, so the row
                // keeps whatever it already held.
                if (overlay != null)
                {
                    if (lastSample >= overlay.GetBuffer()[0] && lastSample <= overlay.GetBuffer()[1])
                        isMasked = true;
                }
                if (!isMasked)
                {
                    samples[0] = decodeMap.bzru(sample, 0);
                    byte[] pixel = ConvertToBytes(samples);
                    ProcessPixel(x, pixel, row, alpha, 255);
                    for (int i = 0; i < bytesPerPixel; i++)
                        lastPixel[i] = pixel[i];
                }
            }
            else if (!isMasked)
            {
                ProcessPixel(x, lastPixel, row, alpha, 255);
            }
            x++;
        }
    }

    public void DecodeRow(int x, ushort[] values, byte[] row, byte[] alpha)
    {
        // Multi-channel pixels bypass the cache and are converted every time.
        if (channelCount != 1)
        {
            isMasked = false;
            if (overlay != null)
            {
                // The pixel is keyed only if every value lies in its own inclusive range at buffer
                // positions 2i and 2i + 1; the first value outside its range clears the flag and
                // stops the check.
                for (int i = 0; i < values.Length; i++)
                {
                    if (values[i] >= overlay.GetBuffer()[i * 2] && values[i] <= overlay.GetBuffer()[i * 2 + 1])
                    {
                        isMasked = true;
                    }
                    else
                    {
                        isMasked = false;
                        break;
                    }
                }
            }
            if (!isMasked)
            {
                if (!hasAlpha)
                {
                    byte[] pixel = ToBytes(values);
                    ProcessPixel(x, pixel, row, alpha, 255);
                }
                else
                {
                    byte[] colored = ToBytes(values);
                    // The last value is the alpha, and the byte cast keeps only its low 8 bits, so
                    // 300 becomes 44.
                    ProcessPixel(x, colored, row, alpha, (byte)values[values.Length - 1]);
                }
            }
        }
        else if (values[0] != lastSample || isFirstPixel)
        {
            isFirstPixel = false;
            isMasked = false;
            lastSample = values[0];
            if (overlay != null && lastSample >= overlay.GetBuffer()[0] && lastSample <= overlay.GetBuffer()[1])
                isMasked = true;
            if (!isMasked)
            {
                byte[] pixel = ToBytes(values);
                ProcessPixel(x, pixel, row, alpha, 255);
                for (int i = 0; i < bytesPerPixel; i++)
                    lastPixel[i] = pixel[i];
            }
        }
        else if (!isMasked)
        {
            ProcessPixel(x, lastPixel, row, alpha, 255);
        }
    }

    /// <summary>
    /// Without direct conversion, each channel i is decoded through the map with its own index
    /// before the color model sees it.
    /// </summary>
    private byte[] ToBytes(ushort[] values)
    {
        if (convertDirectly)
            return ConvertToBytes(values);
        for (int i = 0; i < channelCount; i++)
            samples[i] = decodeMap.bzru(values[i], i);
        return ConvertToBytes(samples);
    }
}

/// <summary>
/// Holds a single point; the min and max accessors return its X and Y respectively.
/// </summary>
internal sealed class PointWrapper : IBounds2, IValueProvider3<PointF>
{
    private PointF point;

    public PointWrapper(int x, int y)
    {
        point = new PointF(x, y);
    }

    public PointWrapper(float x, float y)
    {
        point = new PointF(x, y);
    }

    [SpecialName]
    public PointF __nada7458a7a73d6581dfd1ffc()
    {
        return point;
    }

    [SpecialName]
    public float GetMinValue()
    {
        return point.X;
    }

    [SpecialName]
    public float GetMaxValue()
    {
        return point.Y;
    }
}

/// <summary>
/// Produces 8-bit indexed grayscale output in which a palette index equals its gray level.
/// </summary>
internal sealed class GrayscaleRowDecoder : BitmapRowDecoder
{
    public GrayscaleRowDecoder(ImageBase image, int width, int height, int depth, IReaderSource reader, IMatrixSource2 matrix, IReaderWriter mask, bool useAlpha, double resolutionX, double resolutionY)
        : base(image, width, height, depth, PixelFormat.Format8bppIndexed, reader, matrix, mask, resolutionX, resolutionY)
    {
        // Reading Palette from a System.Drawing image returns a copy, so the entries are edited
        // and the palette is assigned back below for the changes to take effect. The default ramp
        // maps index i to gray i, with alpha i when useAlpha is set and opaque otherwise.
        ColorPalette palette = __neae2947588a5eaf3fce4dc5e().Palette;
        Color[] entries = palette.Entries;
        for (int i = 0; i < 256; i++)
            entries[i] = Color.FromArgb(useAlpha ? i : 255, i, i, i);
        if (image.__nb3fb8c73d911539f7a7041c3() != null)
        {
            int bits = image.__nb3fb8c73d911539f7a7041c3().__n217d6512ddd1091500d538ba().__na3af4b25afd9c21d4072bfd9();
            BuildPalette(bits, entries, useAlpha);
        }
        __neae2947588a5eaf3fce4dc5e().Palette = palette;
        pixelBuffer = new byte[1];
    }

    private void BuildPalette(int bits, Color[] entries, bool useAlpha)
    {
        // Only 2- and 4-bit depths replace the ramp, spacing levels by 255 / (2^bits - 1): 85 for
        // 2 bits, giving 0, 85, 170 and 255, and 17 for 4 bits. Every higher index becomes
        // transparent black; other depths keep the full ramp.
        if (bits == 4 || bits == 2)
        {
            int count = 1 << bits;
            int step = 255 / (count - 1);
            for (int i = 0; i < count; i++)
            {
                int level = i * step;
                entries[i] = Color.FromArgb(useAlpha ? level : 255, level, level, level);
            }
            for (int i = count; i < 256; i++)
                entries[i] = Color.FromArgb(0, 0, 0, 0);
        }
    }

    protected override byte[] ConvertToBytes(double[] values)
    {
        // The color model fills colorSamples, and the first component is scaled by 255 and
        // truncated, so 0.5 gives 127.
        colorModel.__n7df003b16bab8d188106ebe1(values, colorSamples);
        pixelBuffer[0] = (byte)(colorSamples[0] * 255d);
        return pixelBuffer;
    }

    protected override byte[] ConvertToBytes(ushort[] values)
    {
        // Both overloads return the same one-byte pixelBuffer, which the base class copies into
        // lastPixel before the next call overwrites it.
        colorModel.__n7df003b16bab8d188106ebe1(values, pixelBuffer);
        return pixelBuffer;
    }

    protected override void WritePixel(int x, byte value, byte[] pixel, byte[] row)
    {
        byte gray = pixel[0];
        // The inherited offset counter goes up by one for every pixel that is not pure white
        // (255).
        if (gray != 255)
            offset++;
        row[x] = gray;
    }
}

internal static class ByteHelpers
{
    /// <summary>
    /// Splits data at each occurrence of delimiter by decoding both with code page 1252, splitting
    /// the strings, and encoding each piece back to bytes.
    /// </summary>
    internal static List<byte[]> SplitByDelimiter(byte[] data, byte[] delimiter, bool removeEmpty)
    {
        if (data == null)
            throw new ArgumentNullException(StringTable2.GetString2(2121849528));
        if (delimiter == null)
            throw new ArgumentNullException(StringTable2.GetString2(2121849507));
        if (delimiter.Length == 0)
            throw new ApplicationException(StringTable2.GetString2(2121849518));
        // Data shorter than the delimiter gives an empty list rather than a list holding the data.
        if (data.Length < delimiter.Length)
            return new List<byte[]>();
        Encoding encoding = Encoding.GetEncoding(1252);
        string text = encoding.GetString(data, 0, data.Length);
        string separator = encoding.GetString(delimiter, 0, delimiter.Length);
        string[] pieces = text.Split(new string[] { separator }, StringSplitOptions.None);
        List<byte[]> result = new List<byte[]>();
        int charCount = 0;
        int byteCount = 0;
        foreach (string piece in pieces)
        {
            byte[] bytes = encoding.GetBytes(piece);
            result.Add(bytes);
            charCount += piece.Length;
            byteCount += bytes.Length;
        }
        // Pieces plus delimiters must add back up to the input length in both characters and
        // bytes. For "a,,b" split on "," the pieces "a", "" and "b" give 2 + 1 × 2 = 4; a mismatch
        // from a lossy round trip throws ApplicationException.
        int separatorCount = pieces.Length - 1;
        charCount += separator.Length * separatorCount;
        byteCount += delimiter.Length * separatorCount;
        if (charCount != data.Length)
            throw new ApplicationException(StringTable2.GetString2(2121849587));
        if (byteCount != data.Length)
            throw new ApplicationException(StringTable2.GetString2(2121849542));
        if (!removeEmpty)
            return result;
        // Empty pieces, from adjacent delimiters or a delimiter at either end, are removed walking
        // backward so that removals don't shift indices still to be visited.
        for (int i = result.Count - 1; i >= 0; i--)
        {
            if (result[i].Length == 0)
                result.RemoveAt(i);
        }
        return result;
    }

    /// <summary>
    /// Reads from the start regardless of the current position, so the stream must support seeking
    /// and Length. Read is repeated because one call may return fewer bytes than asked; if the
    /// stream ends early, the remaining bytes stay zero and the buffer keeps its full length.
    /// </summary>
    internal static byte[] ReadAllBytes(Stream stream)
    {
        stream.Seek(0L, SeekOrigin.Begin);
        byte[] buffer = new byte[stream.Length];
        int total = 0;
        int read;
        while (total < buffer.Length && (read = stream.Read(buffer, total, buffer.Length - total)) > 0)
            total += read;
        return buffer;
    }

    /// <summary>
    /// Decodes the whole stream from its start, not from the current position.
    /// </summary>
    internal static string ReadAllText(Stream stream, Encoding encoding)
    {
        byte[] buffer = ReadAllBytes(stream);
        return encoding.GetString(buffer);
    }
}
