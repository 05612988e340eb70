/// <summary>
/// Holds a byte-segment type, font-subsetting helpers and a few argument handlers. DataSegment is a
/// byte range with dirty and locked flags and two copy paths: CopyTo and CopyFullTo fill an
/// existing target with a fresh copy of the bytes, while DeepClone and Clone build new segments
/// that share the source array. RangeCalculator gives subclasses three steps: BuildState copies
/// each glyph used by the slot's font into a new subset font, ApplyResults names and renders that
/// subset, and ProcessCells fills per-glyph widths from either measured advances or font metrics.
/// ValueSurrogate creates a shading once per config table and caches it there. ProcessorSet
/// supplies a fixed list of thirteen operator handlers and refuses to process anything itself.
/// </summary>
internal class DataSegment : LayoutBox5 {
    internal int Offset;
    internal int Length;
    internal byte[] Data;
    /// <summary>
    /// DeepClone carries IsDirty over but leaves IsLocked false, while the other three copy paths
    /// carry both flags.
    /// </summary>
    internal bool IsDirty;
    internal bool IsLocked;
    /// <summary>
    /// Starts at the type's default; DeepClone and Clone leave it there, while CopyTo and
    /// CopyFullTo copy the reference.
    /// </summary>
    internal DataFormat Parent;
    public DataSegment(int offset, int length, byte[] data) {
        Offset = offset;
        Length = length;
        Data = data;
        Parent = default(DataFormat);
    }
    public virtual int GetOffset() {
        return Offset;
    }
    public virtual void SetOffset(int value) {
        Offset = value;
    }
    public virtual int GetLength() {
        return Length;
    }
    public virtual void SetLength(int value) {
        Length = value;
    }
    public virtual byte[] GetData() {
        return Data;
    }
    public virtual void SetData(byte[] value) {
        Data = value;
    }
    public virtual bool GetDirty() {
        return IsDirty;
    }
    public virtual void SetDirty(bool value) {
        IsDirty = value;
    }
    public virtual bool GetLocked() {
        return IsLocked;
    }
    public virtual void SetLocked(bool value) {
        IsLocked = value;
    }
    public virtual DataFormat GetParent() {
        return Parent;
    }
    public virtual void SetParent(DataFormat value) {
        Parent = value;
    }
    /// <summary>
    /// Allocates a new array of the same size, so later writes to either segment's data stay
    /// separate; a null Data throws NullReferenceException at the length read.
    /// </summary>
    internal virtual void CopyTo(DataSegment target) {
        base.CopyChildrenTo(target);
        target.Offset = Offset;
        target.Length = Length;
        target.Data = new byte[Data.Length];
        System.Array.Copy(Data, target.Data, Data.Length);
        target.IsDirty = IsDirty;
        target.IsLocked = IsLocked;
        target.Parent = Parent;
    }
    internal virtual void CopyFullTo(DataSegment target) {
        // Matches CopyTo except that the base part goes through CopyStateTo instead of
        // CopyChildrenTo.
        base.CopyStateTo(target);
        target.Offset = Offset;
        target.Length = Length;
        target.Data = new byte[Data.Length];
        System.Array.Copy(Data, target.Data, Data.Length);
        target.IsDirty = IsDirty;
        target.IsLocked = IsLocked;
        target.Parent = Parent;
    }
    public override LayoutBox5 DeepClone() {
        // The constructor receives the same Data reference, so both segments see each other's byte
        // changes.
        DataSegment copy = new DataSegment(Offset, Length, Data);
        base.CopyChildrenTo(copy);
        copy.IsDirty = IsDirty;
        return copy;
    }
    public override object Clone() {
        // Like DeepClone, but the base part uses CopyStateTo and IsLocked is copied too; Data is
        // still shared.
        DataSegment copy = new DataSegment(Offset, Length, Data);
        base.CopyStateTo(copy);
        copy.IsDirty = IsDirty;
        copy.IsLocked = IsLocked;
        return copy;
    }
}
internal abstract class RangeCalculator : IResettable {
    /// <summary>
    /// ProcessCells uses this slot to build the measurer and to reach the layout's font registry.
    /// </summary>
    protected SignatureSlot sheetContext;
    public abstract void Reset();
    public RangeCalculator(SignatureSlot slot) {
        sheetContext = slot;
    }
    /// <summary>
    /// Works in two passes: the first resolves a glyph and a character code for every character
    /// key, and the second copies each glyph found in the source font into a new subset font mapped
    /// to that code.
    /// </summary>
    protected static RangeCalculator.CalculationState BuildState(IFontHost host, OpenTypeFont font, SignatureSlot slot) {
        FontCharacterKey[] characterKeys = slot.Font.GetCharacterKeys();
        GlyphInfo[] glyphs = new GlyphInfo[characterKeys.Length];
        char[] codes = new char[glyphs.Length];
        for (int index = 0; index < slot.Font.GetCharacterKeys().Length; index++) {
            FontCharacterKey key = slot.Font.GetCharacterKeys()[index];
            // A key with a missing or blank style gets one from the host's text layout by its font
            // id, and SetStyle writes it back into the key itself.
            if (GlyphHelper.IsMissingOrBlank(key.GetStyle())) {
                key.SetStyle(host.GetTextLayout().GetGlyph((int)key.GetFontId()));
            }
            glyphs[index] = key.GetStyle();
            codes[index] = key.GetSymbol();
            // A zero symbol means the key carries no code, so the code comes from the source
            // font's encoding for the resolved glyph.
            if (key.GetSymbol() == 0) {
                codes[index] = (char)font.Encoding().GetCharCode(glyphs[index]);
            }
        }
        OpenTypeFont subset = GlyphHelper.CreateSubsetFont(host);
        SymbolKey[] results = new SymbolKey[glyphs.Length];
        for (int index = 0; index < glyphs.Length; index++) {
            ShapeContainer container = font.GetGlyphStore().FindContainer(glyphs[index]);
            // Glyphs missing from the source glyph store get an empty key and are not added, so
            // the results stay aligned index by index with the glyph and code arrays.
            if (container == null) {
                results[index] = SymbolKey.GetEmpty();
            } else {
                // The subset's new glyph id is mapped to the original code, and that id becomes
                // the key for this position.
                ushort glyphId = subset.AddGlyphRecord(container);
                subset.Encoding().MapCode(glyphId, codes[index]);
                results[index] = new SymbolKey(glyphId);
            }
        }
        return new RangeCalculator.CalculationState(font, subset, glyphs, codes, results);
    }
    protected static void ApplyResults(RangeCalculator.CalculationState state, SignatureSlot slot) {
        // The subset name comes from a subset tag generated from the PostScript name, then escaped
        // and wrapped as a name object; it is set on the subset font, the wrapper and the wrapped
        // font file.
        INamedValue name = PdfObjectFactory.CreateName(PdfObjectFactory.EscapeName(FontResource.GenerateSubsetTag(slot.Font.GetMetrics().GetPostScriptName())));
        state.TargetGrid.SetAuthor(name.GetValue());
        GlyphHelper.RenderPageContent(slot, state.TargetGrid);
        slot.Font.GetFontWrapper().SetFontName(name, true);
        ((FontFile)(object)slot.Font.GetFontWrapper().GetWrappedTarget()).SetFontName(name, true);
    }
    /// <summary>
    /// Widths come from measured advances only when the font stream loads into a drawable document;
    /// otherwise each width is the font set's advance converted to units.
    /// </summary>
    protected void ProcessCells(IContentNode node, SymbolKey[] keys, char[] codes, BoundElement element) {
        bool drawable = false;
        FontKind4 kind;
        PdfStream stream = UnitMath.SelectFace((IFontHost)node, out kind);
        IShapeMeasurer measurer = null;
        IDocumentNode3 document = null;
        if (stream != null) {
            document = UnitMath.LoadFont(stream, kind);
            if (document != null) {
                // Drawable is set only in the same block that creates the measurer.
                drawable = UnitMath.IsDrawable(document);
                measurer = HandlerFactory2.CreateRenderer(document, sheetContext, string.Empty);
            }
        }
        if (drawable) {
            bool changed = false;
            for (int index = 0; index < keys.Length; index++) {
                SymbolKey key = keys[index];
                char code = codes[index];
                // The changed flag is threaded through every call, so once any glyph reports a
                // change it stays true.
                changed = ApplyWidth(node, element, key, code, measurer, changed);
            }
            ((FontFile)(object)node).ResolveGlyphAdvances();
            if (changed) {
                // When any measured width changed, the registry's font for this node is replaced
                // by the loaded document.
                sheetContext.Layout.GetFontRegistry().ReplaceFont((FontResource)((object)node as FontFile), document);
                return;
            }
        } else {
            for (int index = 0; index < keys.Length; index++) {
                // The code map is filled only for one container kind, with each raw glyph id
                // mapped to itself.
                if (node.GetCodeMap() != null && node.GetContainer().GetValue() == StringDecoder2.GetString(1580229009)) {
                    node.GetCodeMap().Map((ushort)keys[index].GetRawValue(), (ushort)keys[index].GetRawValue());
                }
                double width = UnitMath.ConvertToUnits(node.GetMetrics().FontSet().GetAdvance(keys[index]), node.GetMetrics());
                node.GlyphTable().SetWidth((int)keys[index].GetRawValue(), width);
            }
        }
    }
    private static bool ApplyWidth(IContentNode node, BoundElement element, SymbolKey key, char code, IShapeMeasurer measurer, bool changed) {
        if (node.GetCodeMap() != null && node.GetContainer().GetValue() == StringDecoder2.GetString(1580229009)) {
            node.GetCodeMap().Map((ushort)key.GetRawValue(), (ushort)key.GetRawValue());
        }
        // For codes inside the element's range, the width is read from the advance list at code
        // minus the start index; for example, start 32 and code 'A' (65) reads entry 33, and with
        // no advance list the width is 0.
        if (UnitMath.IsInRange(element, code)) {
            System.Collections.Generic.List<IStreamObject> advances = GetAdvances(element);
            double width = advances != null ? advances[code - element.GetStartIndex()].GetSm().Resolve() : 0d;
            // A width within 0.1 of zero is stored without consulting the measurer, and the
            // changed flag is returned as it came in.
            if (CommonHelpers.IsWithinTolerance(width, 0d, 0.1)) {
                node.GlyphTable().SetWidth((int)key.GetRawValue(), width);
                return changed;
            }
            RuleResult result = measurer.GetFirstKind(key, width);
            // Only a Changed result can set the flag, and nothing here clears it.
            if (!changed) {
                if (result == RuleResult.Changed) {
                    changed = true;
                }
            }
            node.GlyphTable().SetWidth((int)key.GetRawValue(), width);
        } else {
            double width = UnitMath.ConvertToUnits(node.GetMetrics().FontSet().GetAdvance(key), node.GetMetrics());
            node.GlyphTable().SetWidth((int)key.GetRawValue(), width);
        }
        return changed;
    }
    private static System.Collections.Generic.List<IStreamObject> GetAdvances(BoundElement element) {
        // The element's own children take priority; otherwise, if the element is a font wrapper,
        // its wrapped font's advance items are used, and null is returned when neither exists.
        if (element.GetChildren() != null) {
            return element.GetChildren();
        }
        PdfFontWrapper wrapper = (object)element as PdfFontWrapper;
        if (wrapper != null && wrapper.GetWrappedTarget() != null && wrapper.GetWrappedTarget().GlyphAdvances() != null) {
            return wrapper.GetWrappedTarget().GlyphAdvances().GetItems();
        }
        return null;
    }
    /// <summary>
    /// Bundles BuildState's output: the source font, the subset font, and three arrays kept
    /// parallel by key index.
    /// </summary>
    protected sealed class CalculationState {
        public OpenTypeFont SourceGrid;
        public OpenTypeFont TargetGrid;
        public GlyphInfo[] References;
        public char[] Codes;
        public SymbolKey[] Results;
        public CalculationState(OpenTypeFont sourceGrid, OpenTypeFont targetGrid, GlyphInfo[] references, char[] codes, SymbolKey[] results) {
            SourceGrid = sourceGrid;
            TargetGrid = targetGrid;
            References = references;
            Codes = codes;
            Results = results;
        }
    }
}
internal sealed class ResourceKeys2 {
    /// <summary>
    /// These three keys are read once, when the class is initialized.
    /// </summary>
    public static readonly string PrimaryKey = StringDecoder2.GetString(1580709007);
    public static readonly string SecondaryKey = StringDecoder2.GetString(1580708995);
    public static readonly string TertiaryKey = StringDecoder2.GetString(1580709019);
}
[System.Serializable]
internal sealed class ValueSurrogate : ItemProvider2 {
    /// <summary>
    /// This is always false when a constructor runs, so the default constructor always fills the
    /// allowed types; the serialization constructor does not call InitializeAllowedTypes.
    /// </summary>
    private bool initialized = false;
    public ValueSurrogate() {
        if (!initialized) {
            InitializeAllowedTypes();
            initialized = true;
        }
    }
    public ValueSurrogate(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) {
    }
    public override string GetKindName() {
        return StringDecoder2.GetString(1581231813);
    }
    private void InitializeAllowedTypes() {
        // ConfigTable is the only type listed.
        allowedTypes = new System.Type[]{typeof(ConfigTable)};
    }
    public override bool Process(ExecutionContext context) {
        ConfigTable table = context.GetConfigTable();
        // The shading is cached in the config table under a fixed key, wrapped in an OpaqueValue;
        // a cached entry of any other type is replaced with a freshly created shading.
        object cached = table.GetItem(StringDecoder2.GetString(1580225980));
        ColorSpaceBase2 shading = null;
        if (cached != null && cached is OpaqueValue) {
            shading = (ColorSpaceBase2)((OpaqueValue)cached).GetValue();
        } else {
            shading = ShadingFactory.CreateShading(table);
            table.SetEntry(StringDecoder2.GetString(1580225980), (ProtocolMessage)new OpaqueValue(shading));
        }
        // The shading is applied to the current scope on every call, cached or not, and the call
        // always reports success.
        context.GetCurrentScope().ApplyShading(shading, context);
        return true;
    }
}
[System.Serializable]
internal class ProcessorSet : ArgumentHandler {
    /// <summary>
    /// The handler array comes from ProcessorFactory.Create through a PerThreadCache, and
    /// GetChildren returns it unchanged.
    /// </summary>
    private static PerThreadCache<ArgumentHandler[]> processors = new PerThreadCache<ArgumentHandler[]>(new PerThreadCache<ArgumentHandler[]>.ValueFactory(ProcessorSet.ProcessorFactory.Instance.Create));
    public override ArgumentHandler[] GetChildren() {
        return processors.GetValue();
    }
    public override bool Process(ExecutionContext context) {
        // This set never handles a call itself: each Process call throws, with the runtime type
        // name appended to a fixed message.
        string message = StringDecoder2.GetString(1580233120);
        throw new System.Exception(message + GetType().ToString());
    }
    [System.Serializable]
    private sealed class ProcessorFactory {
        public static readonly ProcessorSet.ProcessorFactory Instance = new ProcessorSet.ProcessorFactory();
        internal ArgumentHandler[] Create() {
            // Thirteen handlers in a fixed order, with new instances built on each Create call.
            return new ArgumentHandler[]{new ComparableEqualityOperator(), new ComparisonCondition(), new CompareOperator(), new GreaterThanOperation(), new LessEqualOperator(), new LessThanOperator(), new TypeListOp(), new TypeNameSerializer(), new TypeSpecSerializer(), new XorOperator2(), new FlagSetter(), new NoWriteSerializer(), new ShiftOperation()};
        }
    }
}
