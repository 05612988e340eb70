/*
 * Several independent helpers for building output text, creating DOM objects and adjusting font
 * metrics. CodeWriter wraps a caller-supplied StringBuilder and returns itself from most methods
 * so calls can be chained; numbers go through one fixed culture, and opened tags sit on a stack
 * until closed. DocumentFactoryBase is an abstract DOM factory that keeps the session it was built
 * with. StyleKind5 is a fixed set of nine coded labels kept in one shared list. FontMetricsWriter
 * fills a font's metrics table from its character map and other tables, and Segment2 is a numeric
 * range that clamps offsets into its current window.
 */
using System;

internal sealed class CodeWriter
{
    /// <summary>
    /// One culture shared by every instance, so numbers are formatted the same way whatever the
    /// thread's current culture is.
    /// </summary>
    private static System.Globalization.CultureInfo culture = new System.Globalization.CultureInfo(StringDecoder2.GetString(1580696624));

    private System.Text.StringBuilder builder;
    /// <summary>
    /// Tags opened by OpenTag, most recent on top; CloseTag always closes the last one opened.
    /// </summary>
    private System.Collections.Generic.Stack<string> openTags;

    public CodeWriter(System.Text.StringBuilder target)
    {
        this.builder = target;
        this.openTags = new System.Collections.Generic.Stack<string>();
    }

    public CodeWriter Append(string text)
    {
        this.builder.Append(text);
        return this;
    }

    public CodeWriter AppendFormat(string format, object[] args)
    {
        this.builder.AppendFormat(culture, format, args);
        return this;
    }

    public CodeWriter AppendNumber(float value)
    {
        this.builder.Append(value.ToString(culture));
        return this;
    }

    public CodeWriter AppendSafe(string text)
    {
        this.Append(Escape(text));
        return this;
    }

    private static string Escape(string text)
    {
        // The replacements run in sequence, so each later one sees the output of the earlier ones;
        // changing their order can change the result.
        text =
            text.Replace(StringDecoder2.GetString(1580707030), StringDecoder2.GetString(1580669167)).
            Replace(StringDecoder2.GetString(1580706448), StringDecoder2.GetString(1580669155)).
            Replace(StringDecoder2.GetString(1580706448), StringDecoder2.GetString(1580669172)).
            Replace(StringDecoder2.GetString(1580700880), StringDecoder2.GetString(1580633887)).
            Replace(StringDecoder2.GetString(1580704890), StringDecoder2.GetString(1580633874));

        if (text.Length > 0)
        {
            // A leading space is handled apart from the replacements: a new builder seeded with a
            // fixed prefix gets the text appended by ArrayHelper.AppendTail with start index 1.
            // Empty text skips this check.
            if (text[0] == ' ')
            {
                System.Text.StringBuilder escaped = new System.Text.StringBuilder(StringDecoder2.GetString(1580671663));
                ArrayHelper.AppendTail(escaped, text, 1);
                text = escaped.ToString();
            }
        }

        return text;
    }

    public CodeWriter AppendLine()
    {
        this.Append(StringDecoder2.GetString(1580706464));
        return this;
    }

    public CodeWriter AppendSpaces(int count)
    {
        for (int index = 0; index < count; index++)
        {
            this.Append(StringDecoder2.GetString(1580709212));
        }

        return this;
    }

    public CodeWriter AppendSpace()
    {
        this.Append(StringDecoder2.GetString(1580706615));
        return this;
    }

    /// <summary>
    /// With true, a space is added only when the buffer doesn't already end in whitespace; an empty
    /// buffer counts as not ending in whitespace, so it still gets a space. With false, a space is
    /// always added.
    /// </summary>
    public CodeWriter AppendSpace(bool unlessWhitespace)
    {
        if (unlessWhitespace)
        {
            if (!this.EndsWithWhitespace())
            {
                this.AppendSpace();
            }
        }
        else
        {
            this.AppendSpace();
        }

        return this;
    }

    private bool EndsWithWhitespace()
    {
        if (this.builder.Length == 0)
        {
            return false;
        }

        return char.IsWhiteSpace(this.builder[this.builder.Length - 1]);
    }

    public string GetText()
    {
        return this.builder.ToString();
    }

    public CodeWriter AppendProperty(string name, float value)
    {
        // The float overload formats with the fixed culture. The string overload below passes no
        // culture, since its value is already text.
        this.AppendSpace(true).Append(string.Format(culture, StringDecoder2.GetString(1579631439), name, value));
        return this;
    }

    public CodeWriter AppendProperty(string name, string value)
    {
        this.AppendSpace(true).Append(string.Format(StringDecoder2.GetString(1579631439), name, value));
        return this;
    }

    public CodeWriter AppendMatrix(TransformMatrix4 matrix)
    {
        // The six matrix values are each converted with the fixed culture before formatting, in
        // the order M11, M12, M21, M22, Dx, Dy.
        this.AppendSpace(true).Append(string.Format(StringDecoder2.GetString(1579631455), matrix.GetM11().ToString(culture),
            matrix.GetM12().ToString(culture), matrix.GetM21().ToString(culture), matrix.GetM22().ToString(culture),
            matrix.GetDx().ToString(culture), matrix.GetDy().ToString(culture)));
        return this;
    }

    public CodeWriter AppendBounds(ColorValue9 color)
    {
        // Each colour channel goes through ValueConverter5.FormatIntWide and is then converted
        // with the fixed culture, in red, green, blue, alpha order.
        this.Append(string.Format(StringDecoder2.GetString(1579631369), ValueConverter5.FormatIntWide(color.GetRed()).ToString(culture),
            ValueConverter5.FormatIntWide(color.GetGreen()).ToString(culture),
            ValueConverter5.FormatIntWide(color.GetBlue()).ToString(culture),
            ValueConverter5.FormatIntWide(color.GetAlpha()).ToString(culture)));
        return this;
    }

    public CodeWriter AppendBreak()
    {
        this.Append(StringDecoder2.GetString(1580706472));
        return this;
    }

    public CodeWriter EndElement()
    {
        this.CloseTag();
        return this;
    }

    /// <summary>
    /// Pushes the tag before writing its opening text, so a later CloseTag or EndElement writes the
    /// matching closing text.
    /// </summary>
    internal void OpenTag(string tag)
    {
        this.openTags.Push(tag);
        this.Append(StringDecoder2.GetString(1580706448) + tag);
    }

    internal void CloseTag()
    {
        // Stack.Pop throws InvalidOperationException when no tag is open, so every CloseTag or
        // EndElement needs an earlier OpenTag, OpenSection or OpenGroup.
        string tag = this.openTags.Pop();
        this.Append(StringDecoder2.GetString(1580694180) + tag + StringDecoder2.GetString(1580706472));
    }

    public CodeWriter OpenSection()
    {
        this.OpenTag(StringDecoder2.GetString(1580707625));
        return this;
    }

    public CodeWriter OpenGroup()
    {
        this.OpenTag(StringDecoder2.GetString(1580669769));
        return this;
    }

    public NodePathBuilder Build()
    {
        // Returns whatever Root() gives on a new NodePathBuilder bound to this writer, not the
        // writer, so the chain continues on the builder.
        return (new NodePathBuilder(this)).Root();
    }

    public CodeWriter AppendPoint(System.Drawing.PointF point)
    {
        this.Append(string.Format(StringDecoder2.GetString(1580466627), point.X.ToString(culture), point.Y.ToString(culture)));
        return this;
    }

    public CodeWriter AppendPointValue(System.Drawing.PointF point)
    {
        this.Append(string.Format(StringDecoder2.GetString(1580466640), point.X.ToString(culture), point.Y.ToString(culture)));
        return this;
    }

    public CodeWriter AppendCurve(System.Drawing.PointF start, System.Drawing.PointF control1, System.Drawing.PointF control2, System.Drawing.PointF end,
        bool continues)
    {
        // With continues false the start point is written first through AppendPoint; with true it
        // is left out, so the segment joins whatever was appended before it.
        if (!continues)
        {
            this.AppendPoint(start);
        }

        this.Append(string.Format(StringDecoder2.GetString(1579631381), control1.X.ToString(culture), control1.Y.ToString(culture), control2.X.ToString(culture),
            control2.Y.ToString(culture), end.X.ToString(culture), end.Y.ToString(culture)));
        return this;
    }

    /// <summary>
    /// Maps four fixed names to four fixed replacements and passes any other name through
    /// unchanged; those four results are the same names ToDisplayName recognises.
    /// </summary>
    public static string NormalizeStyleName(string name)
    {
        string result;
        if (name == StringDecoder2.GetString(1579631413))
        {
            result = StringDecoder2.GetString(1580336394);
        }
        else if (name == StringDecoder2.GetString(1579631556))
        {
            result = StringDecoder2.GetString(1580336404);
        }
        else if (name == StringDecoder2.GetString(1579631572))
        {
            result = StringDecoder2.GetString(1580336423);
        }
        else if (name == StringDecoder2.GetString(1579631588))
        {
            result = StringDecoder2.GetString(1580336438);
        }
        else
        {
            result = name;
        }

        return result;
    }

    public static string ToDisplayName(string name)
    {
        string result;
        if (name == StringDecoder2.GetString(1580336394))
        {
            result = StringDecoder2.GetString(1581179774);
        }
        else if (name == StringDecoder2.GetString(1580336404))
        {
            result = StringDecoder2.GetString(1579631604);
        }
        else if (name == StringDecoder2.GetString(1580336423))
        {
            result = StringDecoder2.GetString(1581179688);
        }
        else if (name == StringDecoder2.GetString(1580336438))
        {
            result = StringDecoder2.GetString(1581179704);
        }
        else
        {
            // Any other name gets only its first character upper-cased with char.ToUpper, which
            // follows the current culture; "abc" becomes "Abc". An empty string throws
            // IndexOutOfRangeException here, and null throws NullReferenceException.
            result = char.ToUpper(name[0]) + name.Substring(1);
        }

        return result;
    }

    public override string ToString()
    {
        return this.GetText();
    }
}

internal abstract class DocumentFactoryBase : ObservableModel, IDomImplementation, IAnnotationFactory
{
    public virtual bool HasFeature()
    {
        // Reports every feature as supported, whatever is asked.
        return true;
    }

    public virtual DocumentTypeNode CreateDocumentType(string name, string publicId, string systemId)
    {
        // The new document type gets null for its fourth argument and is tied to the session's
        // active document at the time of the call.
        return new DocumentTypeNode(name, publicId, systemId, null, this.session.ActiveDocument);
    }

    public virtual Element6 CreateAnnotation(QualifiedName name, DomDocument document)
    {
        return new Element6(name, document);
    }

    public virtual DomAttribute CreateAttribute(QualifiedName name, DomDocument document)
    {
        return new DomAttribute(name, document);
    }

    public virtual IEventListener CreateSink(EventTarget target, string type)
    {
        // Each call returns a new listener whose HandleEvent does nothing, so events sent to it
        // are ignored.
        return new DocumentFactoryBase.EmptyConsumer();
    }

    public virtual IEventListener CreateSink(EventTarget target, object type)
    {
        return new DocumentFactoryBase.EmptyConsumer();
    }

    protected DocumentSession2 GetHost()
    {
        return this.session;
    }

    private sealed class EmptyConsumer : ObservableModel, IEventListener
    {
        public void HandleEvent(DomEvent domEvent)
        {
        }

        public override global::System.Type GetInterfaceType()
        {
            return typeof(IEventListener);
        }
    }

    public DocumentFactoryBase(DocumentSession2 session)
    {
        this.session = session;
    }

    public abstract DomDocument CreateDocument(string namespaceUri, string qualifiedName, DocumentTypeNode documentType);

    public abstract DomDocument CreateHtmlDocument(string title);

    public override global::System.Type GetInterfaceType()
    {
        return typeof(IDomImplementation);
    }

    /// <summary>
    /// Set once by the constructor and handed to subclasses through GetHost.
    /// </summary>
    private readonly DocumentSession2 session;
}

internal sealed class StyleKind5
{
    /// <summary>
    /// Codes run 1 to 9 in declaration order; RegisterAll adds the kinds in that same order, so
    /// list index equals code minus 1.
    /// </summary>
    internal static readonly StyleKind5 Kind1 = new StyleKind5(1, StringDecoder2.GetString(1580592964));
    internal static readonly StyleKind5 Kind2 = new StyleKind5(2, StringDecoder2.GetString(1579587690));
    internal static readonly StyleKind5 Kind3 = new StyleKind5(3, StringDecoder2.GetString(1579587707));
    internal static readonly StyleKind5 Kind4 = new StyleKind5(4, StringDecoder2.GetString(1579587595));
    internal static readonly StyleKind5 Kind5 = new StyleKind5(5, StringDecoder2.GetString(1579587604));
    internal static readonly StyleKind5 Kind6 = new StyleKind5(6, StringDecoder2.GetString(1579587620));
    internal static readonly StyleKind5 Kind7 = new StyleKind5(7, StringDecoder2.GetString(1579587636));
    internal static readonly StyleKind5 Kind8 = new StyleKind5(8, StringDecoder2.GetString(1579587781));
    internal static readonly StyleKind5 Kind9 = new StyleKind5(9, StringDecoder2.GetString(1579587803));

    /// <summary>
    /// Static field initializers run in declaration order before the static constructor body, so
    /// the nine kinds and this list all exist when RegisterAll runs.
    /// </summary>
    private static readonly System.Collections.Generic.List<StyleKind5> all = new System.Collections.Generic.List<StyleKind5>();

    private readonly int code;
    private readonly string label;

    internal StyleKind5(int code, string label)
    {
        this.code = code;
        this.label = label;
    }

    static StyleKind5()
    {
        // Fills the list only when it is empty, and GetAll repeats the check, so the kinds are not
        // added twice.
        if (StyleKind5.all.Count == 0)
        {
            RegisterAll();
        }
    }

    internal int GetCode()
    {
        return this.code;
    }

    internal string GetLabel()
    {
        return this.label;
    }

    internal static string LabelOf(int code)
    {
        // Looks up by position: code 3 reads index 2, which is Kind3's label. Any code outside 1
        // to 9 throws ArgumentOutOfRangeException.
        string result = StyleKind5.all[code - 1].label;
        return result;
    }

    private static void RegisterAll()
    {
        Register(StyleKind5.Kind1);
        Register(StyleKind5.Kind2);
        Register(StyleKind5.Kind3);
        Register(StyleKind5.Kind4);
        Register(StyleKind5.Kind5);
        Register(StyleKind5.Kind6);
        Register(StyleKind5.Kind7);
        Register(StyleKind5.Kind8);
        Register(StyleKind5.Kind9);
    }

    private static void Register(StyleKind5 kind)
    {
        StyleKind5.all.Add(kind);
    }

    internal static System.Collections.Generic.IEnumerator<StyleKind5> GetAll()
    {
        if (StyleKind5.all.Count == 0)
        {
            RegisterAll();
        }

        // The enumerator is over the shared list itself; changing the list while it is enumerated
        // makes the enumerator throw.
        return StyleKind5.all.GetEnumerator();
    }
}

internal sealed class FontMetricsWriter : IMarker
{
    private OpenTypeFont font;

    public void Apply()
    {
        // Metrics are written only when the character map has a preferred record and a metrics
        // table exists; otherwise Apply does nothing.
        ComponentRecord2 record = this.font.GetTables().GetCharacterMap().GetPreferredRecord();
        EncryptionContext metrics = this.font.GetTables().GetMetricsTable();
        if (record != null)
        {
            if (metrics != null)
            {
                ApplyMetrics(metrics, record, this.font.GetTables().GetLayout());
            }
        }
    }

    public FontMetricsWriter(OpenTypeFont font)
    {
        this.font = font;
    }

    public void ApplyMetrics(EncryptionContext metrics, ComponentRecord2 record, LayoutRecord layout)
    {
        // Marks the metrics table as owning its source before any field is written.
        metrics.SetOwnsSource(true);

        // The first and last codes are found by scanning, so the list need not be sorted; each
        // code above 0xFFFF is capped at 0xFFFF. With no codes, first stays at
        // 0xFFFF and last at 0.
        System.Collections.Generic.List<uint> codes = record.GetOffsets();
        char first = '\uffff';
        char last = '\x0000';
        foreach (uint code in codes)
        {
            char current = (char) Math.Min(code, 0xFFFFu);
            if (first > current)
            {
                first = current;
            }

            if (last < current)
            {
                last = current;
            }
        }
        metrics.SetPadding(first);
        metrics.SetModulus(last);

        // Runs before the glyph-based steps below; it changes only the secondary scale.
        this.ApplyAverageScale(metrics, layout);

        GlyphInfo glyph;
        // Only a zero extra offset is filled in: if code 72 translates to a glyph that is not the
        // default value, the offset becomes that glyph's bounds height cast to short.
        if (metrics.GetExtraOffset() == 0)
        {
            glyph = new SymbolKey(record.Translate(72u));
            if (!ValueHelpers2.IsDefaultValue(glyph))
            {
                metrics.ResetExtraOffset((short) this.font.FontSet().GetBounds(glyph).GetHeight());
            }
        }

        // Same pattern for extra padding: a zero value becomes 32 only when code 32 maps to a real
        // glyph.
        if (metrics.GetExtraPadding() == 0)
        {
            glyph = new SymbolKey(record.Translate(32u));
            if (!ValueHelpers2.IsDefaultValue(glyph))
            {
                metrics.SetExtraPadding(32);
            }
        }

        // The extra count becomes 2 when the font has a kerning table and 0 when it does not.
        metrics.SetExtraCount((ushort) (this.font.GetTables().GetKerningTable() == null ? 0 : 2));
    }

    private void ApplyAverageWidth(char[] characters, EncryptionContext metrics, LayoutRecord layout)
    {
        if (layout != null)
        {
            double total = 0d;
            int count = 0;
            // Characters whose glyph is the default value are skipped and don't count toward the
            // average.
            foreach (char character in characters)
            {
                GlyphInfo glyph = this.font.Encoding().MapChar(character);
                if (!ValueHelpers2.IsDefaultValue(glyph))
                {
                    total += this.font.FontSet().GetAdvance(glyph);
                    count++;
                }
            }

            if (count != 0)
            {
                // The mean is truncated toward zero by the short cast: advances 500 and 601 give
                // 550.5, stored as 550.
                total /= count;
                metrics.SetSecondaryScale((short) total);
            }
        }
    }

    private void ApplyAverageScale(EncryptionContext metrics, LayoutRecord layout)
    {
        if (layout != null)
        {
            PairTable pairs = this.font.GetTables().GetPairTable();
            if (pairs != null)
            {
                int sum = 0, count = 0;
                // Averages only non-zero cell values over glyph indices 0 up to Depth() minus 1,
                // using integer division: values 500, 0 and 700 give sum 1200 over count 2, so
                // 600. If every value is zero, the scale is left unchanged.
                for (int i = 0; i < this.font.Depth(); i++)
                {
                    int value = CellHelper.ReadCellIndex(this.font, i);
                    if (value != 0)
                    {
                        sum += value;
                        count++;
                    }
                }

                if (count != 0)
                {
                    int average = sum / count;
                    metrics.SetSecondaryScale((short) average);
                }
            }
        }
    }

    private void SplitGlyphs(GlyphTableWriter writer)
    {
        // Both dictionaries are keyed by glyph index and sorted, so MergeGlyphs receives each set
        // in ascending index order.
        System.Collections.Generic.SortedDictionary<int, ShapeContainer> unchanged = new System.Collections.Generic.SortedDictionary<int, ShapeContainer>();
        System.Collections.Generic.SortedDictionary<int, ShapeContainer> changed = new System.Collections.Generic.SortedDictionary<int, ShapeContainer>();
        // Glyph 0 goes into the unchanged set as it is and never goes through FixOrientation; null
        // glyphs at any index are skipped.
        ShapeContainer shape = writer.GetGlyph(0u);
        if (shape != null)
        {
            unchanged.Add(0, shape);
        }

        for (int i = 1; i < this.font.Depth(); i++)
        {
            shape = writer.GetGlyph((uint) i);
            if (shape != null)
            {
                if (!this.FixOrientation(shape))
                {
                    unchanged.Add(i, shape);
                }
                else
                {
                    changed.Add(i, shape);
                }
            }
        }

        // The writer is touched only when at least one glyph had a contour reversed.
        if (changed.Count != 0)
        {
            writer.MergeGlyphs(unchanged, changed);
        }
    }

    private bool FixOrientation(ShapeContainer shape)
    {
        bool fixedAny = false;
        OutlineData outline = shape.GetSource() as OutlineData;
        if (outline == null)
        {
            return fixedAny;
        }

        // Outlines carrying extra data are left alone, as are sources that are not OutlineData;
        // both cases return false.
        if (outline.ExtraData.Length != 0)
        {
            return fixedAny;
        }

        for (int contour = 0; contour < outline.ContourCount; contour++)
        {
            HullScanner scanner = new HullScanner(outline, contour);
            // A contour that HullScanner reports as not convex has its points reversed from
            // StartIndex + 1 to EndIndex, so the contour's first point keeps its place. The source
            // is set again after the change, and the method returns true if any contour was
            // reversed.
            if (!scanner.IsConvex())
            {
                this.ReversePoints(outline, scanner.StartIndex + 1, scanner.EndIndex);
                shape.SetSource(outline);
                fixedAny = true;
            }
        }

        return fixedAny;
    }

    private void ReversePoints(OutlineData outline, int from, int to)
    {
        // Swaps X and Y pairs inward from both ends, inclusive: from 2 to 5 swaps 2 with 5, then 3
        // with 4. When from is not less than to, nothing moves.
        int low = from;
        int high = to;
        while (low < high)
        {
            double x = outline.XCoordinates[low];
            double y = outline.YCoordinates[low];
            outline.XCoordinates[low] = outline.XCoordinates[high];
            outline.YCoordinates[low] = outline.YCoordinates[high];
            outline.XCoordinates[high] = x;
            outline.YCoordinates[high] = y;
            low++;
            high--;
        }
    }
}

internal sealed class Segment2 : INumericRange, Annotation3
{
    private double start;
    private double length;
    private double position;
    private double step;
    private double delta;

    public Segment2(double start, double length)
    {
        // Position starts at start and step starts at length; delta keeps its default of 0 until
        // SetDelta is called.
        this.start = start;
        this.length = length;
        this.position = start;
        this.step = length;
    }

    public double GetStart()
    {
        return this.start;
    }

    public double GetLength()
    {
        return this.length;
    }

    public double GetPosition()
    {
        return this.position;
    }

    public void SetPosition(double value)
    {
        this.position = value;
    }

    public double GetDelta()
    {
        return this.delta;
    }

    public void SetDelta(double value)
    {
        this.delta = value;
    }

    public double GetStep()
    {
        return this.step;
    }

    public void SetStep(double value)
    {
        this.step = value;
    }

    public bool IsWithinBounds(double value)
    {
        // Accepts values inside the span widened by the threshold on both sides, for either sign
        // of length. With start 10, length -4 and threshold t, the second clause accepts values
        // from 6 - t to 10 + t.
        if (value >= this.start - GlobalDefaults.GetInstance().GetThreshold() && value <= this.start + this.length + GlobalDefaults.GetInstance().GetThreshold() ||
            value <= this.start + GlobalDefaults.GetInstance().GetThreshold() && value >= this.start + this.length - GlobalDefaults.GetInstance().GetThreshold())
        {
            return true;
        }

        return false;
    }

    public double ConstrainOffset(double value)
    {
        // Adds delta, then keeps the result strictly inside the window from position to position +
        // step. With position 0, step 10, delta 0 and tolerance 0.01, 12 becomes 9.99 and -1
        // becomes 0.01, so a clamped value lands inside the edge by the tolerance rather than on
        // it.
        double result = value + this.delta;
        if (this.step > 0)
        {
            // [offset, offset+width]
            if (result > this.position + this.step)
            {
                result = this.position + this.step - GlobalDefaults.GetInstance().GetTolerance();
            }
            else if (result < this.position)
            {
                result = this.position + GlobalDefaults.GetInstance().GetTolerance();
            }
        }
        else
        {
            // [offset + width, offset]
            if (result < this.position + this.step)
            {
                // For a negative step the two bounds are checked one after the other: with
                // position 10, step -4 and tolerance 0.01, 5 becomes 6.01 and 11 becomes 9.99.
                result = this.position + this.step + GlobalDefaults.GetInstance().GetTolerance();
            }

            if (result > this.position)
            {
                result = this.position - GlobalDefaults.GetInstance().GetTolerance();
            }
        }

        return result;
    }
}
