/// <summary>
/// Maps between character codes and glyph indices of the document's font, exposes BigInt prototype
/// functions to a script engine, and breaks a paragraph into laid-out lines. TokenResolver reads
/// the font's cmap subtable first and falls back to post-table glyph names resolved through the
/// shared GlyphList. BigIntegerFunctions registers a constructor entry and three native functions,
/// each accepting either a BigIntValue or an ArrayTag wrapper as its receiver. LineLayout needs
/// SetAngle called first, because SetAngle fills the line list that Attach, CreateHandle and Flush
/// then walk; until then that list is empty.
/// </summary>
internal sealed class TokenResolver : IIndexMap {
    private DocumentNode2 _document;

    /// <summary>
    /// Reverse map from glyph index to character code, built lazily on the first GetIndex call that
    /// uses the cmap path and kept for later calls; its length is the maxp glyph count at build
    /// time.
    /// </summary>
    private uint[] _glyphCodes;

    internal TokenResolver(DocumentNode2 document) {
        _document = document;
    }

    /// <summary>
    /// Returns the character code for an IndexKey's glyph index, or 0 for any other key type or an
    /// unresolved glyph. A cmap subtable other than platform 3, encoding 0 is answered from the
    /// cached reverse map. With no subtable, or with that 3/0 subtable, the post-table glyph name
    /// is looked up in GlyphList instead.
    /// </summary>
    public uint GetIndex(LookupKey key) {
        IndexKey indexKey = key as IndexKey;
        if (indexKey == null) {
            return 0;
        }
        CmapSubtable subtable = _document.GetFont().GetCmapTable() != null ? _document.GetFont().GetCmapTable().GetSubtable() : null;
        if (subtable != null && (subtable.GetPlatformId() != 3 || subtable.GetEncodingId() != 0)) {
            // The table is filled once: each code is mapped to its glyph, and glyph 0 and
            // out-of-range indices are skipped. When several codes share a glyph, the last code
            // returned by GetCodes wins.
            if (_glyphCodes == null) {
                _glyphCodes = new uint[(uint)_document.GetFont().GetMaxpTable().GetGlyphCount()];
                global::System.Collections.Generic.List<uint> codes = subtable.GetCodes();
                foreach (uint code in codes) {
                    uint glyphIndex = subtable.GetGlyphIndex((ushort)code);
                    if (glyphIndex != 0 && glyphIndex < _glyphCodes.Length) {
                        _glyphCodes[glyphIndex] = (ushort)code;
                    }
                }
            }
            // Bounds the lookup by the current glyph count, so an index past the cached array
            // returns 0.
            if (indexKey.GetValue() >= 0 && indexKey.GetValue() < _document.GetFont().GetMaxpTable().GetGlyphCount()) {
                return _glyphCodes[indexKey.GetValue()];
            }
            return 0;
        }
        if (_document.GetFont().GetPostTable() != null) {
            string glyphName = _document.GetFont().GetPostTable().GetGlyphName(indexKey.GetValue());
            // A glyph whose name equals this table string gets no Unicode lookup and falls through
            // to 0.
            if (glyphName != StringTable2.GetString2(2122282633)) {
                return (ushort)GlyphList.GetInstance().GetUnicode(glyphName);
            }
        }
        return 0;
    }

    /// <summary>
    /// Writes the mapping into the cmap table as (code, index); the parameter order is reversed
    /// relative to this method's signature.
    /// </summary>
    public void SetIndex(uint index, uint code) {
        _document.GetFont().GetCmapTable().SetMapping(code, index);
    }

    public LookupKey GetEntry(uint code) {
        LookupKey result = GetEntryByKey(code);
        return result;
    }

    /// <summary>
    /// With a cmap subtable, always returns an IndexKey, possibly for glyph 0. Otherwise it tries
    /// the post table by glyph name and returns a key only for a nonzero glyph id. It throws only
    /// when the font has neither a cmap nor a post table, and returns null in the remaining cases.
    /// </summary>
    public LookupKey GetEntryByKey(uint code) {
        CmapSubtable subtable = null;
        if (_document.GetFont().GetCmapTable() != null) {
            subtable = _document.GetFont().GetCmapTable().GetSubtable();
        }
        uint glyphIndex = 0u;
        if (subtable != null) {
            glyphIndex = ResolveGlyphIndex(subtable, code);
            IndexKey result = new IndexKey(glyphIndex);
            return result;
        }
        if (_document.GetFont().GetPostTable() != null) {
            string glyphName = GlyphList.GetInstance().GetName(code);
            glyphIndex = _document.GetFont().GetPostTable().GetGlyphId(glyphName);
            if (glyphIndex != 0) {
                IndexKey result2 = new IndexKey(glyphIndex);
                return result2;
            }
        }
        if (_document.GetFont().GetCmapTable() == null && _document.GetFont().GetPostTable() == null) {
            throw new FontException(StringTable2.GetString2(2122074030));
        }
        return null;
    }

    /// <summary>
    /// Only an EncodingKey is handled, using the first subtable that matches its platform and
    /// encoding ids; any other key yields null.
    /// </summary>
    public LookupKey AddEntry(IEncodingKey encoding, uint code) {
        IndexKey result = null;
        EncodingKey encodingKey = encoding as EncodingKey;
        if (encodingKey != null) {
            CmapSubtable[] subtables = _document.GetFont().GetCmapTable().GetSubtables(encodingKey.GetPlatformId(), encodingKey.GetEncodingId());
            result = new IndexKey(subtables[0].GetGlyphIndex(code));
        }
        return result;
    }

    /// <summary>
    /// Returns 0 for any index at or beyond the document's glyph count. A missing glyph for a code
    /// below 256 is retried at 61440 + code (0xF000 + code); for example, code 65 is retried as
    /// 61505, and that result is bounds-checked the same way.
    /// </summary>
    private uint ResolveGlyphIndex(CmapSubtable subtable, uint code) {
        uint glyphIndex = subtable.GetGlyphIndex(code);
        if (glyphIndex < _document.GetGlyphCount()) {
            if (glyphIndex == 0 && code < 256) {
                glyphIndex = subtable.GetGlyphIndex((ushort)(61440 + code));
                if (glyphIndex >= _document.GetGlyphCount()) {
                    glyphIndex = 0;
                }
            }
        } else {
            glyphIndex = 0;
        }
        return glyphIndex;
    }
}

internal sealed class BigIntegerFunctions : ResultValue2 {
    private readonly CellReference _reference;

    private readonly CodecRegistryBase _constructor;

    internal BigIntegerFunctions(EvaluationContext2 engine, CellReference reference, CodecRegistryBase constructor, ObjectPrototype prototype)
        : base(engine, JsValueKind.BigInt, JsTypeFlags2.BigInt) {
        _prototype = prototype;
        _reference = reference;
        _constructor = constructor;
    }

    /// <summary>
    /// Builds a four-entry property table holding the constructor and three native functions with
    /// zero declared arguments, then a one-entry symbol table holding the string tag. Both tables
    /// are installed on this object.
    /// </summary>
    protected override void RegisterFunctions() {
        SymbolKey constructorKey = (SymbolKey)StringTable2.GetString2(2121420413);
        FunctionTable properties = new FunctionTable(4, false);
        properties[constructorKey] = new ValueWrapper2(_constructor, true, false, true);
        SymbolKey toStringKey = (SymbolKey)StringTable2.GetString2(2121422270);
        properties[toStringKey] = new ValueWrapper2(new NativeFunction(GetEngine(), StringTable2.GetString2(2121422270), ToStringWithRadix, 0, ValueKind2.Configurable), true, false, true);
        SymbolKey toLocaleStringKey = (SymbolKey)StringTable2.GetString2(2121422253);
        properties[toLocaleStringKey] = new ValueWrapper2(new NativeFunction(GetEngine(), StringTable2.GetString2(2121422253), ToLocaleString, 0, ValueKind2.Configurable), true, false, true);
        SymbolKey valueOfKey = (SymbolKey)StringTable2.GetString2(2121422802);
        properties[valueOfKey] = new ValueWrapper2(new NativeFunction(GetEngine(), StringTable2.GetString2(2121422802), ValueOf, 0, ValueKind2.Configurable), true, false, true);
        SetProperties(properties);
        ArgumentSet symbols = new ArgumentSet(1);
        Identifier tagKey = Keys2.ToStringTag;
        symbols[tagKey] = new ValueWrapper2(StringTable2.GetString2(2121108605), false, false, true);
        SetSymbols(symbols);
    }

    /// <summary>
    /// Accepts a BigIntValue or an ArrayTag wrapper and raises a TypeError for anything else. The
    /// value is then formatted with the table's format string.
    /// </summary>
    private ScriptValue ToLocaleString(ScriptValue thisValue, ScriptValue[] arguments) {
        if (!ValueChecks.IsBigInt(thisValue) && !(thisValue is ArrayTag)) {
            ErrorReporter.ThrowTypeError(_reference, null);
        }
        return ValueConverter.ToBigInt(thisValue).ToString(StringTable2.GetString2(2122281731));
    }

    /// <summary>
    /// Unwraps an ArrayTag to its BigInt and returns a bare BigIntValue unchanged; any other
    /// receiver raises a TypeError.
    /// </summary>
    private ScriptValue ValueOf(ScriptValue thisValue, ScriptValue[] arguments) {
        ArrayTag wrapper = thisValue as ArrayTag;
        if (wrapper != null) {
            return wrapper.GetValue();
        }
        if (thisValue is BigIntValue) {
            return thisValue;
        }
        ErrorReporter.ThrowTypeError(_reference, null);
        return null;
    }

    /// <summary>
    /// An undefined radix defaults to 10, and any radix outside 2 to 36 raises a RangeError.
    /// </summary>
    private ScriptValue ToStringWithRadix(ScriptValue thisValue, ScriptValue[] arguments) {
        BigIntValue bigInt = GetThisBigInt(thisValue);
        ScriptValue radixArgument = ValueArrayExtensions.GetOrDefault(arguments, 0);
        int radix;
        if (ValueChecks.IsUndefined(radixArgument)) {
            radix = 10;
        } else {
            radix = (int)ValueConverter.ToIntegerOrInfinity(radixArgument);
        }
        if (radix < 2 || radix > 36) {
            ErrorReporter.ThrowRangeError(_reference, StringTable2.GetString2(2121108731));
        }
        global::System.Numerics.BigInteger value = bigInt.Value;
        // Zero is returned as a preset string value, because the digit loop below would produce no
        // characters for it.
        if (value == global::System.Numerics.BigInteger.Zero) {
            return StringValue.PresetP;
        }
        if (radix == 10) {
            return value.ToString(StringTable2.GetString2(2122281731));
        }
        // The sign is removed first because BigInteger.Remainder takes the dividend's sign, and a
        // negative remainder would be an invalid string index.
        bool negative = value < 0L;
        if (negative) {
            value = -value;
        }
        using (StringBuilderPool.PooledBuilder pooledBuilder = StringBuilderPool.Rent()) {
            global::System.Text.StringBuilder builder = pooledBuilder.Builder;
            // Digits are produced least significant first and then reversed. For example, 26 in
            // radix 16 gives remainder 10 and then 1, so after reversal the output is the
            // character at index 1 followed by the character at index 10.
            while (value > 0L) {
                global::System.Numerics.BigInteger divisor = (global::System.Numerics.BigInteger)radix;
                int index = (int)global::System.Numerics.BigInteger.Remainder(value, divisor);
                builder.Append(StringTable2.GetString2(2121108672)[index]);
                value /= divisor;
            }
            char[] array = new char[builder.Length];
            builder.CopyTo(0, array, 0, array.Length);
            global::System.Array.Reverse(array);
            // A table string is prefixed when the original value was negative.
            return (negative ? StringTable2.GetString2(2122315585) : global::System.String.Empty) + new global::System.String(array);
        }
    }

    /// <summary>
    /// Resolves the receiver to a BigInt, directly or from an ArrayTag wrapper, and raises a
    /// TypeError otherwise.
    /// </summary>
    private BigIntValue GetThisBigInt(ScriptValue thisValue) {
        BigIntValue bigInt = thisValue as BigIntValue;
        if (bigInt != null) {
            return bigInt;
        }
        ArrayTag wrapper = thisValue as ArrayTag;
        if (wrapper != null) {
            return wrapper.GetValue();
        }
        ErrorReporter.ThrowTypeError(_reference, null);
        return BigIntValue.Zero;
    }
}

internal sealed class LineLayout : IPathBuilder3 {
    private readonly IResourceFactory _factory;

    private global::System.Collections.Generic.List<ICoordinateAxis> _breakOpportunities;

    private global::System.Collections.Generic.List<TextLine> _lines = new global::System.Collections.Generic.List<TextLine>();

    private TextParagraph _paragraph;

    public global::System.Collections.Generic.List<TextLine> GetLines() {
        return _lines;
    }

    public LineLayout(IResourceFactory factory, TextParagraph paragraph) {
        _factory = factory;
        _paragraph = paragraph;
    }

    /// <summary>
    /// Analyzes the paragraph for break opportunities and splits them into lines that fit the given
    /// width, replacing any earlier line list.
    /// </summary>
    public void SetAngle(double width) {
        IProvider provider = _factory.CreateImages();
        _breakOpportunities = provider.Analyze(GetResult());
        ISegmentSplitter splitter = _factory.GetSplitter();
        IMeasurable2 constraint = new LineWidthConstraint(GetResult().GetFormat(), width);
        _lines = splitter.Split(_breakOpportunities, constraint);
    }

    /// <summary>
    /// Sets the start offset to the paragraph's space-before in points and applies the format
    /// transform to each line. Each line's right margin grows by the paragraph indent. The first
    /// line is then adjusted, and finally the space-after value is passed to SetAlpha.
    /// </summary>
    public void Attach(IGraphicsState state) {
        double spaceBefore = GetResult().GetFormat().GetSpaceBefore().ToPoints(GetResult());
        state.SetStartOffset(spaceBefore);
        int i = 0;
        IRenderSettings2 line;
        while (i < _lines.Count) {
            line = (IRenderSettings2) _lines[i];
            state.ApplyTransform(line, GetResult().GetFormat().GetTransform());
            line.SetRightMargin(line.GetRightMargin() + GetResult().GetFormat().GetIndent());
            i++;
        }
        AdjustFirstLine();
        double spaceAfter = GetResult().GetFormat().GetSpaceAfter().ToPoints(GetResult());
        state.SetAlpha(spaceAfter);
    }

    /// <summary>
    /// Must run after the indent loop in Attach, because it corrects the margin that loop already
    /// added. With indent 10 and first-line indent 5, the first line ends at +15. With a negative
    /// first-line indent, the indent is subtracted again, for a net change of 0.
    /// </summary>
    private void AdjustFirstLine() {
        if (_lines.Count == 0) {
            return;
        }
        IRenderSettings2 line = (IRenderSettings2) _lines[0];
        if (GetResult().GetFormat().GetFirstLineIndent() < 0) {
            line.SetRightMargin(line.GetRightMargin() - GetResult().GetFormat().GetIndent());
        } else {
            line.SetRightMargin(line.GetRightMargin() + GetResult().GetFormat().GetFirstLineIndent());
        }
    }

    /// <summary>
    /// Collects the style of every line except those reporting IsLandscape.
    /// </summary>
    public Annotation2 CreateHandle() {
        CompositeAnnotation result = new CompositeAnnotation();
        foreach (TextLine textLine in _lines) {
            IRenderSettings2 line = (IRenderSettings2) textLine;
            if (line.IsLandscape()) {
                continue;
            }
            result.Add(line.GetStyle());
        }
        return result;
    }

    /// <summary>
    /// Applies the paragraph alignment to every line. For the justified and distributed alignments,
    /// the last line is then reset to Left.
    /// </summary>
    public void Flush() {
        foreach (TextLine textLine in _lines) {
            IRenderSettings2 line = (IRenderSettings2) textLine;
            line.ApplyStyle(GetResult().GetFormat().GetAlignment());
        }
        if (_lines.Count > 0 && (GetResult().GetFormat().GetAlignment() == TextAlignment.Distributed || GetResult().GetFormat().GetAlignment() == TextAlignment.Justified || GetResult().GetFormat().GetAlignment() == TextAlignment.JustifiedLow || GetResult().GetFormat().GetAlignment() == TextAlignment.ThaiDistributed)) {
            ((IRenderSettings2) _lines[_lines.Count - 1]).ApplyStyle(TextAlignment.Left);
        }
    }

    public TextParagraph GetResult() {
        return _paragraph;
    }

    public global::System.Collections.Generic.List<ICoordinateAxis> GetBreakOpportunities() {
        return _breakOpportunities;
    }
}
