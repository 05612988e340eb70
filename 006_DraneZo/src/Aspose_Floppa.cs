/// <summary>
/// Gathers unrelated internal helpers for a document layout and rendering pipeline; each class
/// stands on its own and none calls another class defined here. WrapperNode2 answers node queries
/// by forwarding them to an optional inner Token2. It keeps explicit start and end positions that
/// override the token's position, and it falls back to the first slice when the token has no match
/// index. The other classes cover escaped text markup with a font and colour header, a fixed
/// printer byte sequence, assembly load checks, number labels, indentation sums, font lookup
/// fallback, text measurement, word ordering, image export naming and Word paragraph properties.
/// </summary>
internal class WrapperNode2 : BaseNode2 {
    protected Token2 Inner;
    public WrapperNode2 ParentNode;
    /// <summary>
    /// -1 means "not set". ResolvedStart and ResolvedEnd then use the inner token's Position()
    /// instead. The same -1 is returned when there is no inner token.
    /// </summary>
    public int StartIndex = -1;
    public int EndIndex = -1;
    public int MarkerIndex = -1;
    public WrapperNode2() { }
    /// <summary>
    /// The copy shares the same Token2 reference and both explicit positions. MarkerIndex is reset
    /// to -1 and ParentNode is left null in the copy.
    /// </summary>
    public WrapperNode2(WrapperNode2 source) : base(source) {
        Inner = source.Inner;
        StartIndex = source.StartIndex;
        EndIndex = source.EndIndex;
    }
    public WrapperNode2(Token2 token) { Inner = token; }
    internal virtual Token2 InnerValue() { WrapperNode2 self = this; return self.Inner; }
    [System.Runtime.CompilerServices.SpecialName]
    public override bool IsNull() { WrapperNode2 self = this; return self.Inner == null; }
    [System.Runtime.CompilerServices.SpecialName]
    public override int ChildCount() { WrapperNode2 self = this; if (self.Inner == null) { return 0; } return this.Inner.ChildCount(); }
    [System.Runtime.CompilerServices.SpecialName]
    public override string TextValue() { WrapperNode2 self = this; if (self.Inner == null) { return null; } return this.Inner.TextValue(); }
    [System.Runtime.CompilerServices.SpecialName]
    public override int FirstMatchIndex() { WrapperNode2 self = this; if (self.Inner == null || this.Inner.FirstMatchIndex() == 0) { if (this.Capacity() > 0) return Slice(0).Offset(); return 0; } return Inner.FirstMatchIndex(); }
    [System.Runtime.CompilerServices.SpecialName]
    public override int LastMatchIndex() { WrapperNode2 self = this; if (self.Inner == null || this.Inner.LastMatchIndex() == -1) { if (this.Capacity() > 0) return Slice(0).Hash(); return 0; } return Inner.LastMatchIndex(); }
    [System.Runtime.CompilerServices.SpecialName]
    public override int ResolvedStart() { WrapperNode2 self = this; if (self.StartIndex != -1 || this.Inner == null) { return StartIndex; } return this.Inner.Position(); }
    [System.Runtime.CompilerServices.SpecialName]
    public override void ResolvedStart(int value) { StartIndex = value; }
    [System.Runtime.CompilerServices.SpecialName]
    public override int ResolvedEnd() { WrapperNode2 self = this; if (self.EndIndex != -1 || this.Inner == null) { return EndIndex; } return this.Inner.Position(); }
    [System.Runtime.CompilerServices.SpecialName]
    public override void ResolvedEnd(int value) { EndIndex = value; }
    [System.Runtime.CompilerServices.SpecialName]
    public override int Marker() { WrapperNode2 self = this; return self.MarkerIndex; }
    [System.Runtime.CompilerServices.SpecialName]
    public override void Marker(int value) { MarkerIndex = value; }
    [System.Runtime.CompilerServices.SpecialName]
    public override IPropertyList Parent() { WrapperNode2 self = this; return self.ParentNode; }
    [System.Runtime.CompilerServices.SpecialName]
    public override void Parent(IPropertyList value) { ParentNode = (WrapperNode2)value; }
    public override IPropertyList Clone() { WrapperNode2 self = this; return new WrapperNode2(self); }
    /// <summary>
    /// The checks run in order: a missing token gives the first constant, a token with no children
    /// gives the second, and only a token with children returns its own text.
    /// </summary>
    public override string ToString() {
        WrapperNode2 self = this;
        if (self.IsNull()) {
            return StringDecoder2.GetString(1580711277);
        }
        if (this.ChildCount() == 0) {
            return StringDecoder2.GetString(1580711271);
        }
        if (this.Inner == null) {
            return null;
        }
        return Inner.TextValue();
    }
}
[System.Serializable]
internal sealed class FinalizeHandler : ElementSet {
    public override string GetKindName() { return StringDecoder2.GetString(1580319182); }
    /// <summary>
    /// Completes the scope that is current in the context and reports success unconditionally.
    /// </summary>
    public override bool Process(ExecutionContext context) { ExecutionContext current = context; current.GetCurrentScope().Complete(); return true; }
}
internal sealed class EscapedTextEmitter : StyleApplier3 {
    /// <summary>
    /// EscapeSpecialChars uses the first entry here as the escape prefix. Because that entry is
    /// also handled first, the prefixes inserted for later characters are not escaped a second
    /// time.
    /// </summary>
    private static readonly string[] EscapedCharacters = new string[] { StringDecoder2.GetString(1580711810), StringDecoder2.GetString(1580711834), StringDecoder2.GetString(1580711229), StringDecoder2.GetString(1580711826), StringDecoder2.GetString(1580711058), StringDecoder2.GetString(1580707030), StringDecoder2.GetString(1580711850), StringDecoder2.GetString(1580711842), StringDecoder2.GetString(1580711866), StringDecoder2.GetString(1580711858) };
    private static readonly System.Collections.Generic.Dictionary<string, string> Replacements = CreateReplacements();
    /// <summary>
    /// These substring replacements run before escaping. Any special characters they insert are
    /// therefore escaped too.
    /// </summary>
    private static System.Collections.Generic.Dictionary<string, string> CreateReplacements() { return new System.Collections.Generic.Dictionary<string, string>() { { StringDecoder2.GetString(1580711498), StringDecoder2.GetString(1580711517) }, { StringDecoder2.GetString(1580711508), StringDecoder2.GetString(1580711535) }, { StringDecoder2.GetString(1580711521), StringDecoder2.GetString(1580711544) }, { StringDecoder2.GetString(1580711539), StringDecoder2.GetString(1580711434) }, { StringDecoder2.GetString(1580711452), StringDecoder2.GetString(1580711447) } }; }
    /// <summary>
    /// Throws InvalidCastException unless the result is a BoxLayout. The anchor colour is resolved
    /// before any text is written.
    /// </summary>
    public override void ApplyTo(ParseResult result) {
        BoxLayout layout = (BoxLayout)result;
        RgbaColor color = layout.GetAnchor();
        ResolveName(color);
        EmitText(layout);
    }
    /// <summary>
    /// Builds one markup string in a fixed order: X and Y offsets, then font size, family, the
    /// section entry, and the bold and italic flags, followed by the colour hash and the escaped
    /// label. The string is written to the context, and then a symbol may be registered for it.
    /// </summary>
    private void EmitText(BoxLayout layout) {
        FontSpec font = layout.GetFrame();
        string[] symbol;
        // The size is cast to int before the font name is resolved, so a 10.7 pt font is looked up
        // as size 10. Both section indexers below throw KeyNotFoundException if the resolved
        // section lacks those keys.
        System.Collections.Generic.Dictionary<string, string> section = ImageTools.GetSection(FontFactory3.ResolveFontName(font.GetFamilyName(), (int)font.GetSize(), font.GetStyle()));
        string label = layout.GetLabel();
        System.Text.StringBuilder output = new System.Text.StringBuilder(StringDecoder2.GetString(1580711772));
        System.Text.StringBuilder header = output.Append(layout.GetOffset().X.ToString(StringDecoder2.GetString(1580711099), ImageTools.Culture)).Append(',').Append(layout.GetOffset().Y.ToString(StringDecoder2.GetString(1580711099), ImageTools.Culture)).Append(StringDecoder2.GetString(1580711470));
        float size = font.GetSize();
        System.Text.StringBuilder fontPart = header.Append(size.ToString(StringDecoder2.GetString(1580711099), ImageTools.Culture)).Append(StringDecoder2.GetString(1580711483)).Append(StringDecoder2.GetString(1580711628));
        string family;
        // Text containing any Cyrillic character overrides the family taken from the section.
        if (ContainsCyrillic(label)) {
            family = StringDecoder2.GetString(1580711661);
        }
        else {
            family = section[StringDecoder2.GetString(1580711644)];
        }
        fontPart.Append(family).Append(StringDecoder2.GetString(1580711655)).Append(section[StringDecoder2.GetString(1580711678)]).Append(StringDecoder2.GetString(1580711655)).Append(GetBoldFlag(font)).Append(StringDecoder2.GetString(1580711655)).Append(GetItalicFlag(font)).Append('}').Append(StringDecoder2.GetString(1580711565));
        string text;
        
        RgbaColor color = layout.GetAnchor();
        output.Append(StringDecoder2.GetString(1580711068)).Append(ImageTools.ComputeColorHash(color)).Append('}');
        text = EscapeText(label);
        output.Append(text).Append('}');
        string markup = output.ToString();
        context.Write(markup);
        // The lookup receives the escaped text, not the raw label. A character that escaping
        // lengthens to two characters therefore never produces a symbol.
        symbol = LookupSymbol(text);
        if (symbol != null) {
            // The pair is stored as element 0 = key and element 1 = decimal character code, and
            // AddSymbol takes the code first.
            context.AddSymbol(symbol[1], symbol[0]);
        }
    }
    /// <summary>
    /// Only single-character text can match. It is looked up first in FunctionTokenParser and then
    /// in ScriptAnnotationLayout. The result holds the key, wrapped on both sides in a constant
    /// unless the match is exact, and the character's UTF-16 code as a decimal string. For example,
    /// "A" gives the code "65".
    /// </summary>
    private static string[] LookupSymbol(string text) {
        if (text.Length != 1) {
            return null;
        }
        FunctionTokenParser.FunctionEntry entry = FunctionTokenParser.FindByLabel(text);
        if (entry != null) {
            string[] pair = new string[2];
            string[] target = pair;
            int keyIndex = 0;
            string key;
            if (entry.IsExactMatch()) {
                key = entry.GetKey();
            }
            else {
                key = StringDecoder2.GetString(1580711834) + entry.GetKey() + StringDecoder2.GetString(1580711834);
            }
            target[keyIndex] = key;
            string[] codeTarget = pair;
            int codeIndex = 1;
            string prefix = string.Empty;
            int code = entry.GetLabel().ToCharArray()[0];
            codeTarget[codeIndex] = prefix + code.ToString();
            return pair;
        }
        // Overwrites both elements of the array returned by FindSymbolPair in place, rather than
        // building a new pair.
        string[] found = ScriptAnnotationLayout.FindSymbolPair(text);
        if (found == null) {
            return null;
        }
        found[0] = StringDecoder2.GetString(1580711834) + found[0] + StringDecoder2.GetString(1580711834);
        string[] foundTarget = found;
        int foundIndex = 1;
        string foundPrefix = string.Empty;
        int foundCode = found[1].ToCharArray()[0];
        foundTarget[foundIndex] = foundPrefix + foundCode.ToString();
        return found;
    }
    private static string EscapeText(string text) {
        string source = text;
        // The order is: substring replacements, then escaping, then one more fixed substitution.
        // Form feed becomes '?', and finally every remaining control character becomes '?'.
        string escaped = ReplaceControlChars(EscapeSpecialChars(ApplyReplacements(source)).Replace(StringDecoder2.GetString(1580711583), StringDecoder2.GetString(1580711568)).Replace('\u000C', '?'), '?');
        return escaped;
    }
    /// <summary>
    /// Replaces each code unit from U+0000 to U+001F, which includes tab, carriage return and line
    /// feed. The string is scanned once per code, 32 times in all.
    /// </summary>
    private static string ReplaceControlChars(string text, char replacement) {
        for (int code = 0; code < 32; code++) {
            text = text.Replace((char)code, replacement);
        }
        return text;
    }
    /// <summary>
    /// Checks IndexOf before calling Replace, so a key that is absent leaves the string untouched.
    /// </summary>
    private static string ApplyReplacements(string text) {
        string result = text;
        foreach (System.Collections.Generic.KeyValuePair<string, string> entry in Replacements) {
            if (result.IndexOf(entry.Key) == -1) {
            }
            else {
                result = result.Replace(entry.Key, entry.Value);
            }
        }
        return result;
    }
    /// <summary>
    /// Only the basic Cyrillic block U+0400–U+04FF counts. 'Ж' (U+0416) returns true, while U+0500
    /// and above return false.
    /// </summary>
    private static bool ContainsCyrillic(string text) {
        for (int length = text.Length, index = 0; index < length; index++) {
            char current = text[index];
            if (current >= '\u0400' && current < '\u0500') {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Each special character found is replaced by the escape prefix followed by itself. For
    /// example, a special character c becomes prefix + c.
    /// </summary>
    private static string EscapeSpecialChars(string text) {
        string[] characters = EscapedCharacters;
        foreach (string character in characters) {
            string item = character;
            if (text.IndexOf(item) != -1) {
                text = text.Replace(item, StringDecoder2.GetString(1580711810) + item);
            }
        }
        return text;
    }
    private static string GetBoldFlag(FontSpec font) { FontSpec spec = font; if (spec.IsBold()) { return StringDecoder2.GetString(1580711592); } return StringDecoder2.GetString(1580711584); }
    private static string GetItalicFlag(FontSpec font) { FontSpec spec = font; if (spec.IsItalic()) { return StringDecoder2.GetString(1580711608); } return StringDecoder2.GetString(1580711603); }
}
internal sealed class PrinterCommandSender : SessionHolder {
    /// <summary>
    /// Writes a fixed sequence through the writer that GetSnapshot() returns on each call: one
    /// selector byte (67 when compressed, 70 otherwise), three bytes, an Int32 of zero, a quad of
    /// 0, 20000, 0 and 12000, two bytes, and an Int16 of 1.
    /// </summary>
    public void SendPrintMode(bool compressed) {
        BitWriter5 writer = GetSnapshot();
        writer.WriteByte(compressed ? 67 : 70);
        GetSnapshot().WriteByte(87);
        GetSnapshot().WriteByte(83);
        GetSnapshot().WriteByte(11);
        GetSnapshot().WriteInt32(0);
        GetSnapshot().WriteQuad(0, 20000, 0, 12000);
        GetSnapshot().WriteByte(0);
        GetSnapshot().WriteByte(24);
        GetSnapshot().WriteInt16(1);
    }
}
internal static partial class DependencyLoader {
    /// <summary>
    /// Both arguments are checked before any assembly is touched, so a null argument throws
    /// ArgumentNullException with no partial work done. Names are then handed to EnsureAssembly one
    /// at a time, in array order.
    /// </summary>
    internal static void EnsureAssemblies(string[] assemblyNames, System.Func<System.Exception, DraneZo.MissingOptionalDependencyException> exceptionFactory) {
        if (assemblyNames == null) {
            throw new System.ArgumentNullException(StringDecoder2.GetString(1580926739));
        }
        if (exceptionFactory == null) {
            throw new System.ArgumentNullException(StringDecoder2.GetString(1580926756));
        }
        foreach (string text in assemblyNames) {
            EnsureAssembly(text, exceptionFactory);
        }
    }
    /// <summary>
    /// Recurses through TypeInitializationException wrappers to reach the real cause; a null
    /// exception gives false. MissingMemberException also covers MissingMethodException and
    /// MissingFieldException, because both derive from it.
    /// </summary>
    internal static bool IsLoadFailure(System.Exception exception) {
        if (exception == null) {
            return false;
        }
        System.TypeInitializationException ex = exception as System.TypeInitializationException;
        if (ex != null) {
            return IsLoadFailure(ex.InnerException);
        }
        return exception is System.IO.FileNotFoundException || exception is System.IO.FileLoadException || exception is System.BadImageFormatException || exception is System.TypeLoadException || exception is System.MissingMemberException;
    }
}
internal sealed class NumberFormatter2 {
    /// <summary>
    /// Every call reuses this one static builder. Setting Length to 0 at the start of each non-zero
    /// call clears the previous output.
    /// </summary>
    private static readonly System.Text.StringBuilder Builder = new System.Text.StringBuilder();
    /// <summary>
    /// Picks a label by the hundreds of the absolute value, adds a sign-dependent prefix, then
    /// appends a common suffix. For example, -150 gives hundreds 1 with the negative prefix, 250
    /// gives hundreds 2 with the positive prefix, and 1000 takes the default branch with no prefix.
    /// Zero returns its own constant without a suffix. Math.Abs throws OverflowException for
    /// int.MinValue.
    /// </summary>
    internal static string FormatNumber(int value) {
        bool isZero = value == 0;
        string result;
        if (isZero) {
            result = StringDecoder2.GetString(1579610481);
        }
        else {
            Builder.Length = 0;
            int hundreds = System.Math.Abs(value) / 100;
            int group = hundreds;
            switch (group) {
                case 0:
                    bool isNegative = value < 0;
                    if (isNegative) {
                        Builder.Append(StringDecoder2.GetString(1579610375));
                    }
                    Builder.Append(StringDecoder2.GetString(1580662849));
                    break;
                case 1:
                    bool isNegativeHundred = value < 0;
                    if (isNegativeHundred) {
                        Builder.Append(StringDecoder2.GetString(1579610391));
                    }
                    Builder.Append(StringDecoder2.GetString(1580662870));
                    break;
                case 2:
                    // Unlike the first two groups, this prefix is added for positive values, so
                    // -250 gets none.
                    bool isPositive = value > 0;
                    if (isPositive) {
                        Builder.Append(StringDecoder2.GetString(1579610401));
                    }
                    Builder.Append(StringDecoder2.GetString(1580374353));
                    break;
                default:
                    Builder.Append(StringDecoder2.GetString(1580631622));
                    break;
            }
            result = Builder.Append(StringDecoder2.GetString(1579610422)).ToString();
        }
        return result;
    }
}
internal sealed class IndentationResolver : PathElement {
    /// <summary>
    /// Reports zero, and Evaluate ignores its arguments array.
    /// </summary>
    public override int GetSize() { return 0; }
    /// <summary>
    /// Adds the provisional distance between starts, read from the source context, to the start
    /// indent of the nearest ancestor context owned by a FlowLayoutBlock. The walk starts at the
    /// source itself. If no such ancestor exists, it throws LabelledItem.
    /// </summary>
    public override Value2 Evaluate(Value2[] arguments, ScopeContext scope) {
        ITimingValues distance = scope.GetSource().GetProperty(PropertyId.PR_PROVISIONAL_DISTANCE_BETWEEN_STARTS).GetLength();
        ParseContext context = scope.GetSource();
        while (context != null && !((object)context.GetOwner() is FlowLayoutBlock)) {
            context = context.GetParent();
        }
        if (context == null) {
            throw new LabelledItem(StringDecoder2.GetString(1579523334));
        }
        ITimingValues indent = context.GetProperty(PropertyId.PR_START_INDENT).GetLength();
        return (Value2)ExpressionBuilder2.BuildSum(distance, indent);
    }
}
/// <summary>
/// A bare holder for bounds, size and offset values. Reset and the other override do nothing, and
/// the constructor only records the inherited name and target.
/// </summary>
internal sealed class PlaceholderNode : ModelBase {
    public int Left;
    public int Top;
    public int Right;
    public int Bottom;
    public int Width;
    public int Height;
    public int OffsetX;
    public int OffsetY;
    public override void Reset() { }
    public override void __nf63639a1497252807e5ada94(ReportElement element) { }
    public PlaceholderNode(string name, ReportElement owner) { this.name = name; target = owner; }
}
/// <summary>
/// A stage whose Execute does nothing.
/// </summary>
internal sealed class EmptyLayoutStage : GuardedOperation { protected override void Execute() { } }
/// <summary>
/// Each lookup tries the family cache built from the given sources first. Only when that returns
/// null does it ask the shared FontConfiguration instance. If both give null, null is returned.
/// </summary>
internal sealed class FallbackFontResolver : FontResolverBase2 {
    private readonly FontFamilyCache familyCache;
    public FallbackFontResolver(StreamSourceBase[] sources) { familyCache = new FontFamilyCache(sources); }
    public override ItemSettings FindFont(string name, System.Drawing.FontStyle style) {
        ItemSettings font = familyCache.CreateFont(name, style, false);
        if (font == null) {
            font = FontConfiguration.GetInstance().FindFont(name, style);
        }
        return font;
    }
    internal override ItemSettings GetFallbackFont(System.Drawing.FontStyle style) {
        ItemSettings font = familyCache.GetFallbackFont(style);
        if (font == null) {
            font = FontConfiguration.GetInstance().GetFallbackFont(style);
        }
        return font;
    }
    internal override ItemSettings GetDefaultFont() {
        ItemSettings font = familyCache.CreateDefaultFont();
        if (font == null) {
            font = FontConfiguration.GetInstance().GetDefaultFont();
        }
        return font;
    }
}
internal sealed class FontStyleBinder : ReportElement {
    /// <summary>
    /// LoadBindings runs first so that properties supplied by bindings are kept. For each of the
    /// two keys still missing, the text is read from markup. When that text is empty, the
    /// MarkupLoader default name or size is used.
    /// </summary>
    public override void EmitEnd() {
        LoadBindings(this);
        if (!Properties.Contains(StringDecoder2.GetString(1580726268))) {
            string fontPath = MarkupLoader.GetPropertyText(this, StringDecoder2.GetString(1580726268));
            if (!UtilityHelpers.HasLength(fontPath)) {
                FontFamilyMatcher fst = new FontFamilyMatcher(MarkupLoader.DefaultName, this);
                fst.value = MarkupLoader.DefaultName;
                Properties.Add(StringDecoder2.GetString(1580726268), fst);
            }
            else {
                FontFamilyMatcher fst2 = new FontFamilyMatcher(fontPath, this);
                fst2.value = fontPath;
                Properties.Add(StringDecoder2.GetString(1580726268), fst2);
            }
        }
        if (!Properties.Contains(StringDecoder2.GetString(1580726158))) {
            string fsstr = MarkupLoader.GetPropertyText(this, StringDecoder2.GetString(1580726158));
            if (!UtilityHelpers.HasLength(fsstr)) {
                FormulaField2 fsi = new FormulaField2(System.Convert.ToString(MarkupLoader.DefaultSize), this);
                fsi.value = System.Convert.ToString(MarkupLoader.DefaultSize);
                Properties.Add(StringDecoder2.GetString(1580726158), fsi);
            }
            else {
                FormulaField2 fsi2 = new FormulaField2(fsstr, this);
                fsi2.value = fsstr;
                Properties.Add(StringDecoder2.GetString(1580726158), fsi2);
            }
        }
    }
    /// <summary>
    /// Requires both properties set by EmitEnd with the expected types, otherwise the as-casts give
    /// null and throw NullReferenceException. The size text goes through Convert.ToInt32, so "12.5"
    /// throws FormatException. With "12", the tag width is measured with a 12 pt font and Y becomes
    /// 24.
    /// </summary>
    public override void EmitBegin(LayoutNode6 node) {
        ApplyEntries(this, Painter);
        // The font exists only for the measurement and is disposed as soon as the width is known.
        using (System.Drawing.Font measureFont = new System.Drawing.Font((Properties[StringDecoder2.GetString(1580726268)] as FontFamilyMatcher).value, (float)System.Convert.ToInt32((Properties[StringDecoder2.GetString(1580726158)] as FormulaField2).value))) {
            X = MarkupLoader.MeasureTextWidth(Tag, System.Convert.ToInt32((Properties[StringDecoder2.GetString(1580726158)] as FormulaField2).value), measureFont);
        }
        Y = System.Convert.ToInt32((Properties[StringDecoder2.GetString(1580726158)] as FormulaField2).value) * 2;
    }
    public override void SetPainter(LayoutNode6 node) { Painter = node; }
    public override string ElementName() { return StringDecoder2.GetString(1580698015); }
}
internal sealed class PositionComparer2 : ArgumentDispatcher {
    public static PositionComparer2 Instance;
    /// <summary>
    /// Orders by row ascending, then by column descending within a row. A left box at row 2 sorts
    /// before one at row 3. Within row 2, a box at column 5 gets -1 against column 3, so the higher
    /// column comes first. Boxes with equal row and column return 0.
    /// </summary>
    public override double CallTwoDouble(double firstValue, object first, double secondValue, object second) {
        WordBox right = (WordBox)((second == StringOps.NoValue) ? ((object)secondValue) : second);
        WordBox left = (WordBox)((first == StringOps.NoValue) ? ((object)firstValue) : first);
        if (left.Row < right.Row) {
            return -1.0;
        }
        if (left.Row > right.Row) {
            return 1.0;
        }
        if (left.Row == right.Row) {
            if (left.Column > right.Column) {
                return -1.0;
            }
            if (left.Column < right.Column) {
                return 1.0;
            }
        }
        return 0.0;
    }
}
internal sealed class DisplayName : Strategy { public override string GetName() { return StringDecoder2.GetString(1579421466); } }
internal sealed class DescriptionProvider : ValueResolver5 { protected override string GetResourceName() { return StringDecoder2.GetString(1580691996); } }
internal sealed class StampRenderer {
    /// <summary>
    /// Formats one output path per item and renders the item to it. With no option values, a single
    /// item uses the three-argument pattern; several items use the four-argument pattern with a
    /// 1-based index, so three items get "1", "2" and "3". With values, values[index] takes the
    /// index's place, so values needs at least as many entries as items.
    /// </summary>
    public static void StampAll(SizedItem[] items, string directory, string baseName, string extension, DashedRenderBase options) {
        for (int index = 0; index < items.Length; index++) {
            string text;
            if (options.GetValues() == null || options.GetValues().Length == 0) {
                if (items.Length == 1) {
                    text = string.Format(StringDecoder2.GetString(1581224949), new object[] { directory, baseName, extension });
                }
                else {
                    string format = StringDecoder2.GetString(1581224942);
                    object[] array = new object[4];
                    array[0] = directory;
                    array[1] = baseName;
                    object[] array2 = array;
                    int num = 2;
                    int num2 = index + 1;
                    array2[num] = num2.ToString();
                    array[3] = extension;
                    text = string.Format(format, array);
                }
            }
            else {
                text = string.Format(StringDecoder2.GetString(1581224942), new object[] { directory, baseName, options.GetValues()[index], extension });
            }
            RenderItem(items[index], text, options);
        }
    }
    private static void RenderItem(SizedItem item, string fileName, DashedRenderBase options) {
        // The pixel size scales the item from 96 dpi to the option resolution and truncates. A
        // width of 200 at 300 dpi gives 625 pixels, and 100 at 150 dpi gives 156. The same
        // resolution is stored as the image's horizontal and vertical dpi.
        using (ManagedImage image = new ManagedImage((int)(item.GetRoundedWidth() * options.Resolution() / 96f), (int)(item.GetRoundedHeight() * options.Resolution() / 96f), options.Resolution(), options.Resolution())) {
            using (GraphicsContext2 context = new GraphicsContext2(image)) {
                // Smoothing, text and interpolation settings must be applied before Render,
                // because they only affect drawing done afterwards.
                context.GetGraphics().SmoothingMode = options.SmoothingMode();
                context.GetGraphics().TextRenderingHint = options.TextRendering();
                context.GetGraphics().InterpolationMode = options.Interpolation();
                PageRenderer9 renderer = new PageRenderer9();
                renderer.Render(item, context.GetGraphics(), null);
                image.SaveAs(fileName, options.CreateRenderer());
            }
        }
    }
}
internal sealed class SectionPropertiesWriter {
    /// <summary>
    /// For each shape (anything other than a Polyline throws InvalidCastException), writes the
    /// shape and then adds a new paragraph property set. Every set gets the same absolute position
    /// and width, taken from the collection's bounds, not from the individual shape.
    /// </summary>
    public void WriteSectionProperties(ShapeCollection shapes, DocWriter writer) {
        System.Collections.IEnumerator enumerator = shapes.GetShapes().GetEnumerator();
        ItemListRecord2 properties;
        while (enumerator.MoveNext()) {
            Polyline shape = (Polyline)enumerator.Current;
            shape.WriteTo(writer);
            properties = writer.GetDocument().GetFormatting().AddParagraphProperties();
            // Points become twips at 20 per point, so 72 pt gives 1440. Each value must fit a
            // short, which means at most 32767 twips, about 1638.35 points.
            properties.GetItems().Add(SprmOperation2.CreateFromShort(SprmOperation.sprmPDxaAbs, (short)UnitConversion.PointsToRoundedTwips(shapes.GetBounds().Left)));
            properties.GetItems().Add(SprmOperation2.CreateFromShort(SprmOperation.sprmPDyaAbs, (short)UnitConversion.PointsToRoundedTwips(shapes.GetBounds().Top)));
            properties.GetItems().Add(SprmOperation2.CreateFromShort(SprmOperation.sprmPDxaWidth, (short)UnitConversion.PointsToRoundedTwips(shapes.GetBounds().Width)));
            properties.GetItems().Add(SprmOperation2.CreateFromBytes(SprmOperation.sprmPPc, new byte[] { 240 }));
            // new byte[1] is a single zero byte, so this property and the three that follow are
            // written as off.
            properties.GetItems().Add(SprmOperation2.CreateFromBytes(SprmOperation.sprmPFWidowControl, new byte[1]));
            properties.GetItems().Add(SprmOperation2.CreateFromBytes(SprmOperation.sprmPFAutoSpaceDE, new byte[1]));
            properties.GetItems().Add(SprmOperation2.CreateFromBytes(SprmOperation.sprmPFAutoSpaceDN, new byte[1]));
            properties.GetItems().Add(SprmOperation2.CreateFromBytes(SprmOperation.sprmPFAdjustRight, new byte[1]));
            // Called after all operations are added, so the stored byte length covers every
            // operation appended above.
            properties.RecalculateByteLength();
        }
    }
}
