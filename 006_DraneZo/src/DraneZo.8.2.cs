/// <summary>
/// Defines keyword tables for several value kinds, a three-argument function value, an integer
/// parser, a token partitioner, the XPS load and save path, an object-type filter attribute and a
/// few holder types. Each keyword class fills a static registry once in its static constructor,
/// mapping lookup strings to shared default values. It exposes that registry through ValueMap,
/// along with an element name, a node kind and a default that is one of its own entries.
/// SelectorPartition reads two such registries back from the parse context by node kind to decide
/// which slot each token fills. XPS loading either reads all pages eagerly or attaches a batch
/// controller to the document. Saving either runs that controller's stages or renders queued pages
/// one by one, then always releases batch state, graphics state and text caches.
/// </summary>
internal sealed class ValueSetProvider : ColorKeywordBase {
    /// <summary>
    /// Built once in the static constructor and returned by ValueMap, so every caller shares this
    /// same registry instance.
    /// </summary>
    private static Registry2<CssValue> values;
    static ValueSetProvider() {
        values = new Registry2<CssValue>();
        values.Add(StringTable5.Lookup(-844747028), Registry6.Defaults.Keyword1);
        values.Add(StringTable5.Lookup(-844989499), Registry6.Defaults.Keyword2);
        values.Add(StringTable5.Lookup(-844989481), Registry6.Defaults.Keyword3);
        values.Add(StringTable5.Lookup(-844989478), Registry6.Defaults.Keyword4);
        values.Add(StringTable5.Lookup(-844989472), Registry6.Defaults.Keyword5);
        values.Add(StringTable5.Lookup(-844989452), Registry6.Defaults.Keyword6);
    }
    public override string ElementName() {
        return StringTable5.Lookup(-844951837);
    }
    public override ValueKind3 NodeKind() {
        return ValueKind3.ValueSet;
    }
    /// <summary>
    /// Unlike the other keyword classes here, this one reports itself as self-closing.
    /// </summary>
    public override bool IsSelfClosing() {
        return true;
    }
    /// <summary>
    /// The default is the entry registered second, not the first as in KeywordSet, ObjectTypeMap
    /// and FlagSet.
    /// </summary>
    public override CssValue DefaultValue() {
        return Registry6.Defaults.Keyword2;
    }
    public override Registry2<CssValue> ValueMap() {
        return values;
    }
}
/// <summary>
/// Computed value holding two required primitive arguments and one optional one; base(25) passes a
/// fixed type code to ComputedValue.
/// </summary>
internal sealed class ThreeArgumentFunction : ComputedValue {
    private PrimitiveValue first;
    /// <summary>
    /// May be null; both CSSText and BuildArgument test it before reading its string value.
    /// </summary>
    private PrimitiveValue optional;
    private PrimitiveValue second;
    internal ThreeArgumentFunction(PrimitiveValue first, PrimitiveValue optional, PrimitiveValue second) : base(25) {
        this.first = first;
        this.optional = optional;
        this.second = second;
    }
    public override string CSSText {
        get {
            // The text is the table prefix, then first, a separator and second, then separator
            // plus optional only when optional is present, closed by ')'. With first a, second b
            // and no optional, it gives prefix + a + separator + b + ')'. The optional argument is
            // written last, although the constructor takes it in the middle.
            System.Text.StringBuilder text = new System.Text.StringBuilder(StringTable5.Lookup(-844952998));
            text.Append(this.first.GetStringValue());
            text.Append(StringTable5.Lookup(-844758424));
            text.Append(this.second.GetStringValue());
            // When optional is null, the trailing separator and its text are skipped entirely.
            if ((CssValue)this.optional != null) {
                text.Append(StringTable5.Lookup(-844758424));
                text.Append(this.optional.GetStringValue());
            }
            text.Append(')');
            return text.ToString();
        }
        // Assigning text stores nothing; the setter only calls ErrorHelper.ThrowErrorCode15.
        set {
            ErrorHelper.ThrowErrorCode15();
        }
    }
    /// <summary>
    /// Unlike CSSText, the triple keeps constructor order: first, then optional (null when absent),
    /// then second.
    /// </summary>
    public override ArgumentTriple BuildArgument() {
        string firstText = this.first.GetStringValue();
        string optionalText = (CssValue)this.optional != null ? this.optional.GetStringValue() : null;
        return new ArgumentTriple(firstText, optionalText, second.GetStringValue());
    }
}
internal sealed class KeywordSet : ColorKeywordBase {
    private static readonly Registry2<CssValue> values;
    static KeywordSet() {
        values = new Registry2<CssValue>();
        values.Add(StringTable5.Lookup(-845015280), Registry6.Defaults.Keyword7);
        values.Add(StringTable5.Lookup(-844988353), Registry6.Defaults.Keyword8);
        values.Add(StringTable5.Lookup(-844725359), Registry6.Defaults.Keyword9);
        values.Add(StringTable5.Lookup(-844988211), Registry6.Defaults.Keyword10);
    }
    public override string ElementName() {
        return StringTable5.Lookup(-844953910);
    }
    public override ValueKind3 NodeKind() {
        return ValueKind3.KeywordSet;
    }
    public override bool IsSelfClosing() {
        return false;
    }
    public override CssValue DefaultValue() {
        // The default is the first registered entry.
        return Registry6.Defaults.Keyword7;
    }
    public override Registry2<CssValue> ValueMap() {
        return values;
    }
}
internal sealed class ObjectTypeMap : ColorKeywordBase {
    private static Registry2<CssValue> values;
    static ObjectTypeMap() {
        values = new Registry2<CssValue>();
        values.Add(StringTable5.Lookup(-844740210), Registry6.Defaults.Keyword11);
        values.Add(StringTable5.Lookup(-844988638), Registry6.Defaults.Keyword12);
        values.Add(StringTable5.Lookup(-844724744), Registry6.Defaults.Keyword13);
        values.Add(StringTable5.Lookup(-844729412), Registry6.Defaults.Keyword14);
        values.Add(StringTable5.Lookup(-844736838), Registry6.Defaults.Keyword15);
        values.Add(StringTable5.Lookup(-844726658), Registry6.Defaults.Keyword16);
        values.Add(StringTable5.Lookup(-844986811), Registry6.Defaults.Keyword17);
        values.Add(StringTable5.Lookup(-844986807), Registry6.Defaults.Keyword18);
        // Same key and same value as KeywordSet's third entry, so that keyword is accepted by both
        // tables.
        values.Add(StringTable5.Lookup(-844725359), Registry6.Defaults.Keyword9);
        values.Add(StringTable5.Lookup(-845016950), Registry6.Defaults.Keyword19);
        values.Add(StringTable5.Lookup(-844986787), Registry6.Defaults.Keyword20);
        values.Add(StringTable5.Lookup(-844986772), Registry6.Defaults.Keyword21);
        values.Add(StringTable5.Lookup(-844986759), Registry6.Defaults.Keyword22);
    }
    public override string ElementName() {
        return StringTable5.Lookup(-844700177);
    }
    public override ValueKind3 NodeKind() {
        return ValueKind3.ObjectTypeMap;
    }
    public override bool IsSelfClosing() {
        return false;
    }
    public override CssValue DefaultValue() {
        // The default is the first registered entry.
        return Registry6.Defaults.Keyword11;
    }
    public override Registry2<CssValue> ValueMap() {
        return values;
    }
}
/// <summary>
/// Parses a signed decimal int from text. It returns an empty OptionalValue instead of throwing
/// when the text is blank, has no digits or does not fit in an int.
/// </summary>
internal sealed class IntegerParser : IFactory4<int> {
    public OptionalValue<int> CreateItem(string text) {
        CharacterReader reader = new CharacterReader(text);
        bool positive = true;
        int ch;
        // Skips leading whitespace. ch ends as the first non-whitespace character, or -1 at end of
        // input, so empty or all-whitespace text yields Empty.
        do {
            ch = reader.Read();
            if (ch == -1) {
                break;
            }
        } while (CharClassifier.IsWhitespace(ch));
        if (ch == -1) {
            return OptionalValue<int>.Empty();
        }
        // 45 and 43 are the codes for '-' and '+'. A lone sign with nothing after it is rejected.
        if (ch == 45) {
            positive = false;
            ch = reader.Read();
            if (ch == -1) {
                return OptionalValue<int>.Empty();
            }
        } else if (ch == 43) {
            ch = reader.Read();
            if (ch == -1) {
                return OptionalValue<int>.Empty();
            }
        }
        // A digit must follow the optional sign directly, so '- 5' or '+x' give Empty.
        if (!CharClassifier.IsDigit(ch)) {
            return OptionalValue<int>.Empty();
        }
        // Accumulated in a long so the value can exceed int.MaxValue by one. The bound 2147483648
        // lets '-2147483648' through, while any larger magnitude stops at once, long before the
        // long itself could overflow.
        long result = 0;
        do {
            result *= 10;
            // 48 is the code of '0', so ch - 48 is the digit value. For example, '42' gives 0*10+4
            // = 4, then 4*10+2 = 42.
            result += ch - 48;
            if (result > 2147483648L) {
                return OptionalValue<int>.Empty();
            }
            ch = reader.Read();
        } while (ch != -1 && CharClassifier.IsDigit(ch));
        if (!positive) {
            result = 0 - result;
        }
        // Only the positive case can land here. '2147483648' passes the loop check (equal, not
        // greater) and is rejected now, while its negative form becomes -2147483648 and is
        // returned.
        if (result > int.MaxValue) {
            return OptionalValue<int>.Empty();
        }
        return OptionalValue<int>.Of((int)result);
    }
}
internal sealed class FlagSet : ColorKeywordBase {
    private static Registry2<CssValue> values;
    static FlagSet() {
        values = new Registry2<CssValue>();
        values.Add(StringTable5.Lookup(-844703435), Registry6.Defaults.Keyword23);
        values.Add(StringTable5.Lookup(-844986820), Registry6.Defaults.Keyword24);
        values.Add(StringTable5.Lookup(-844986688), Registry6.Defaults.Keyword25);
    }
    public override string ElementName() {
        return StringTable5.Lookup(-844954761);
    }
    public override ValueKind3 NodeKind() {
        return ValueKind3.FlagSet;
    }
    public override bool IsSelfClosing() {
        return false;
    }
    public override CssValue DefaultValue() {
        // The default is the first registered entry.
        return Registry6.Defaults.Keyword23;
    }
    public override Registry2<CssValue> ValueMap() {
        return values;
    }
}
/// <summary>
/// Splits a property value into two slots under two names: one token for the KeywordSet registry
/// and one for the SecondaryKeywordSet registry.
/// </summary>
internal sealed class SelectorPartition : ArgumentListBase {
    public override string ElementName() {
        return StringTable5.Lookup(-844953883);
    }
    public override ValueKind3 NodeKind() {
        return ValueKind3.SelectorPartition;
    }
    public override bool IsSelfClosing() {
        return false;
    }
    protected override System.Collections.Generic.Dictionary<string, System.Collections.Generic.IList<Token4>> PartitionTokens(ParseContext context, Token4 value) {
        Token4 first, second;
        short type;
        string keyword;
        System.Collections.Generic.List<Token4> firstTokens, secondTokens;
        // Both registries are fetched from the context by node kind, so the properties registered
        // there must derive from ColorKeywordBase, or the cast throws.
        Registry2<CssValue> firstKeywords = ((ColorKeywordBase)(object)context.GetProperty(ValueKind3.KeywordSet)).ValueMap();
        Registry2<CssValue> secondKeywords = ((ColorKeywordBase)(object)context.GetProperty(ValueKind3.SecondaryKeywordSet)).ValueMap();
        first = null;
        second = null;
        foreach (Token4 token in ExpressionParser3.Split(value)) {
            type = token.GetTokenType();
            // Type 35 tokens are looked up in lower case, first in the first registry and then in
            // the second. A keyword for a slot already filled, or one found in neither registry,
            // throws UnexpectedToken.
            if (type == 35) {
                keyword = token.GetStringValue().ToLowerInvariant();
                if (firstKeywords.Find(keyword) != null) {
                    if (first != null) {
                        throw ParseErrors.UnexpectedToken(token.GetStringValue());
                    }
                    first = token;
                    continue;
                }
                if (secondKeywords.Find(keyword) != null) {
                    if (second != null) {
                        throw ParseErrors.UnexpectedToken(token.GetStringValue());
                    }
                    second = token;
                    continue;
                }
                throw ParseErrors.UnexpectedToken(token.GetStringValue());
            }
            // Besides keywords, only types 12 and 51 are accepted. Such a token fills both slots
            // at once, so it must stand alone: any keyword or second such token before or after it
            // fails the input.
            if (type != 12 && type != 51) {
                throw ParseErrors.UnexpectedToken(token.GetStringValue());
            }
            if (first != null || second != null) {
                throw ParseErrors.UnexpectedToken(token.GetStringValue());
            }
            first = token;
            second = token;
        }
        // Each slot becomes a list of zero or one token, so a missing part yields an empty list
        // rather than a missing key.
        firstTokens = new System.Collections.Generic.List<Token4>();
        if (first != null) {
            firstTokens.Add(first);
        }
        secondTokens = new System.Collections.Generic.List<Token4>();
        if (second != null) {
            secondTokens.Add(second);
        }
        // The first key uses the same lookup as KeywordSet.ElementName. GetPartitionKeys returns
        // the same two keys in the same order.
        return new System.Collections.Generic.Dictionary<string, System.Collections.Generic.IList<Token4>>(){{ StringTable5.Lookup(-844953910), firstTokens }, { StringTable5.Lookup(-844953867), secondTokens }};
    }
    public override System.Collections.Generic.List<string> GetPartitionKeys() {
        return new System.Collections.Generic.List<string>(){StringTable5.Lookup(-844953910), StringTable5.Lookup(-844953867)};
    }
}
internal sealed class XpsExporter : DocumentConverter2 {
    internal static void LoadXpsFile(string path, DraneZo.Document document, DraneZo.XpsLoadOptions options) {
        // The using block owns the file stream, so closeStream is false and the stream is disposed
        // once LoadXpsStream returns.
        using (System.IO.Stream stream = System.IO.File.OpenRead(path)) {
            LoadXpsStream(stream, document, options, false);
        }
    }
    /// <summary>
    /// Returns the flattened page list, or null when the document was switched to batch mode.
    /// </summary>
    private static System.Collections.Generic.IList<ResizableBox> ReadXpsPages(System.IO.Stream stream, DraneZo.Document document, DraneZo.XpsLoadOptions options, bool closeStream) {
        Document6 xps;
        ShapeSettings2 settings = new ShapeSettings2();
        // Whether the flags tested by IsEightAndSixteenUnset are clear decides both settings.
        // Clear means disabled with default coordinates; otherwise the settings are enabled with
        // scaled coordinates.
        settings.SetSelected(true);
        settings.SetEnabled(!DocumentConverter2.IsEightAndSixteenUnset(document.GetLoadSaveFlags()));
        settings.SetMode(DocumentConverter2.IsEightAndSixteenUnset(document.GetLoadSaveFlags()) ? CoordinateMode.Default : CoordinateMode.Scaled);
        // Any failure while opening the XPS data, or in the call that follows, is replaced by a
        // FileLoadException with a fixed message, so the inner exception is not passed on.
        try {
            xps = new Document6(stream, (ContextHolder2)new DefaultParseFilter());
            ProbeBootstrap.Transmit(xps, (bool)ScriptHost3.GetEngine().Invoke(ScriptHost3.GetResourceStream(), "L;:^D`PfgU", new object[] { document }), StringTable5.Lookup(-844756260));
        } catch (System.Exception) {
            throw new System.IO.FileLoadException(StringTable5.Lookup(-844417969));
        }
        PageRenderer6 batchRenderer;
        // Batch mode needs either both flag two and flag four set, or flag two clear together with
        // supported options and PDF save support; && binds tighter than ||.
        if (DocumentConverter2.IsTwoAndFourSet(document.GetLoadSaveFlags()) || !DocumentConverter2.IsOptionTwoSet(document.GetLoadSaveFlags()) && DocumentConverter2.IsLoadOptionsSupported(options) && DocumentConverter2.IsSaveFormatSupported(DraneZo.SaveFormat.Pdf)) {
            // Batching also needs a positive batch size no larger than the shape count. For
            // example, size 10 with 25 shapes batches, while size 30 falls through to eager
            // rendering.
            if (options.BatchSize > 0 && options.BatchSize <= xps.GetShapeCount()) {
                batchRenderer = new PageRenderer6(xps, settings);
                // The controller spans items 1 to its total count. Only page regions are set on
                // the document here; no pages are rendered on this path.
                document.Batch = new BatchController(false, options.BatchSize, xps.GetShapeCount());
                document.Batch.AttachSource(batchRenderer, 1, document.Batch.GetTotalCount());
                document.SetPageRegions(batchRenderer.GetPageRegions());
                return null;
            }
        }
        PageRenderer6 renderer;
        System.Collections.Generic.List<System.Collections.Generic.List<ResizableBox>> layers;
        try {
            renderer = new PageRenderer6(xps, settings);
            renderer.Render();
            layers = renderer.GetLayers();
            document.SetPageRegions(renderer.GetPageRegions());
        } catch (System.Exception ex) {
            if (ex is CriticalException) {
                throw ex;
            }
            throw new System.IO.FileLoadException(StringTable5.Lookup(-844417969));
        }
        // Layers are concatenated in order into one flat page list.
        System.Collections.Generic.IList<ResizableBox> pages = new System.Collections.Generic.List<ResizableBox>();
        foreach (System.Collections.Generic.List<ResizableBox> layer in layers) {
            foreach (ResizableBox page in layer) {
                pages.Add(page);
            }
        }
        // Only a FileStream is closed, and only when the caller asks; other stream types stay
        // open.
        if (closeStream && stream is System.IO.FileStream) {
            ((System.IO.FileStream)stream).Dispose();
        }
        return pages;
    }
    internal static void LoadXpsStream(System.IO.Stream stream, DraneZo.Document document, DraneZo.XpsLoadOptions options, bool closeStream) {
        // When those flags are clear, the pages are added as read; otherwise they go through
        // ConvertPages with the load options.
        System.Collections.Generic.IList<ResizableBox> pages = ReadXpsPages(stream, document, options, closeStream);
        if (DocumentConverter2.IsEightAndSixteenUnset(document.GetLoadSaveFlags())) {
            document.AddPages(pages);
            return;
        }
        DocumentConverter2.ConvertPages(pages, document, options);
    }
    internal static void SaveXps(DraneZo.Document document, System.IO.Stream stream, DraneZo.XpsSaveOptions options) {
        int pageCount = 0;
        GraphicsState4 state = null;
        try {
            // ConvertToQueue fills state and pageCount through ref, so the finally block below can
            // restore state even if a later step fails.
            System.Collections.Generic.Queue<ResizableBox> pages = DocumentConverter2.ConvertToQueue(document, ref state, options, ref pageCount, false);
            DocumentConverter2.ApplySaveOptions(DocumentConverter2.ToList(pages), options, true, document.Batch);
            WriteXpsPages(document, options, pages, stream, DocumentConverter2.IsPipelineReady(document));
        } finally {
            if (document.Batch != null) {
                document.Batch.Dispose();
            }
            document.Batch = null;
            if (state != null && state.IsAcquired()) {
                state.Restore();
            }
            TextRunElement.ClearCaches();
        }
    }
    internal static void WriteXpsPages(DraneZo.Document document, DraneZo.XpsSaveOptions options, System.Collections.Generic.Queue<ResizableBox> pages, System.IO.Stream stream, bool preprocess) {
        LayoutState5 layout = new LayoutState5();
        // With a batch controller, an optional preprocessing stage and a rendering stage that
        // writes straight to the stream are attached, and the controller runs. The page queue is
        // not read on this path.
        if (document.Batch != null) {
            if (preprocess) {
                document.Batch.AttachStage(new ContentProcessor2(), 3, options.BatchSize);
            }
            document.Batch.AttachStage(new PageRenderer(stream, DocumentConverter2.BuildDocumentMetadata(document), layout, false, false), 1, options.BatchSize);
            document.Batch.Run();
            return;
        }
        PageRenderer renderer = new PageRenderer(DocumentConverter2.BuildDocumentMetadata(document), layout, false);
        // Without batching, pages are taken off the queue one at a time, preprocessed as
        // single-item lists when asked, and handed to the renderer. This leaves the queue empty.
        while (pages.Count > 0) {
            System.Collections.Generic.IList<ResizableBox> page = new System.Collections.Generic.List<ResizableBox>(){pages.Dequeue()};
            if (preprocess) {
                DocumentConverter2.ProcessEachPage(page);
            }
            renderer.EnqueueOperation(page[0]);
        }
        // The flush comes before saving, so every enqueued page is in the resources written to the
        // stream.
        renderer.FlushRenderer();
        renderer.GetResources().SaveTo(stream);
    }
}
/// <summary>
/// Attribute value holding up to four object-type attributes; VisitNode fills them and ApplyEntry
/// applies them to a render context.
/// </summary>
internal sealed class ObjectTypeFilter : AttributeValue2 {
    private Attribute3 textObjects;
    private Attribute3 vectorObjects;
    private Attribute3 rasterObjects;
    private Attribute3 allObjects;
    public override void ApplyEntry(RenderContext2 context) {
        IIndexedCollection target = (IIndexedCollection)(object)context;
        ViewState state;
        // Only the first non-null attribute in the order text, vector, raster, all is applied. For
        // example, with text and all both set, only the text settings change.
        if (textObjects != null) {
            int textValue = AttributeValue2.GetIntValue(textObjects);
            target.GetObjectSettings().GetTextSettings().SetState((ViewState)textValue);
            return;
        }
        if (vectorObjects != null) {
            int vectorValue = AttributeValue2.GetIntValue(vectorObjects);
            target.GetObjectSettings().GetVectorSettings().SetState((ViewState)vectorValue);
            return;
        }
        if (rasterObjects != null) {
            int rasterValue = AttributeValue2.GetIntValue(rasterObjects);
            target.GetObjectSettings().GetRasterSettings().SetState((ViewState)rasterValue);
            return;
        }
        // The all-types attribute sets one state on the text, vector and raster settings alike.
        if (allObjects != null) {
            int allValue = AttributeValue2.GetIntValue(allObjects);
            state = (ViewState)allValue;
            target.GetObjectSettings().GetTextSettings().SetState(state);
            target.GetObjectSettings().GetVectorSettings().SetState(state);
            target.GetObjectSettings().GetRasterSettings().SetState(state);
        }
    }
    public override string FilterName() {
        // The name is the hex form of code 126, the same code WriteTo emits after the attributes.
        return AttributeValue2.ToHexString(126);
    }
    public override void WriteTo(Emitter4 emitter) {
        // All four are passed to WriteAttribute, set or not, in field order and before the 126
        // code.
        AttributeValue2.WriteAttribute(textObjects, emitter);
        AttributeValue2.WriteAttribute(vectorObjects, emitter);
        AttributeValue2.WriteAttribute(rasterObjects, emitter);
        AttributeValue2.WriteAttribute(allObjects, emitter);
        emitter.Emit(126);
    }
    /// <summary>
    /// Each attribute name maps to one field. A later attribute with the same name replaces the
    /// earlier one, and other names are ignored.
    /// </summary>
    protected internal override void VisitNode(Attribute3 attribute) {
        if (attribute.GetName() == Aspose.Pcl.Creader.Attr.AttrName.TextObjects) {
            this.textObjects = attribute;
        }
        if (attribute.GetName() == Aspose.Pcl.Creader.Attr.AttrName.VectorObjects) {
            this.vectorObjects = attribute;
        }
        if (attribute.GetName() == Aspose.Pcl.Creader.Attr.AttrName.RasterObjects) {
            this.rasterObjects = attribute;
        }
        if (attribute.GetName() == Aspose.Pcl.Creader.Attr.AttrName.AllObjectTypes) {
            this.allObjects = attribute;
        }
    }
    public Attribute3 GetTextObjects() {
        return this.textObjects;
    }
    public void SetTextObjects(Attribute3 value) {
        this.textObjects = value;
    }
    public Attribute3 GetVectorObjects() {
        return this.vectorObjects;
    }
    public void SetVectorObjects(Attribute3 value) {
        this.vectorObjects = value;
    }
    public Attribute3 GetRasterObjects() {
        return this.rasterObjects;
    }
    public void SetRasterObjects(Attribute3 value) {
        this.rasterObjects = value;
    }
    public Attribute3 GetAllObjects() {
        return this.allObjects;
    }
    public void SetAllObjects(Attribute3 value) {
        this.allObjects = value;
    }
}
/// <summary>
/// Bound flagged value that keeps an owner and an argument collection.
/// </summary>
internal sealed class LayoutBlock2 : FlaggedValue, BindingTarget {
    private ElementOwner owner;
    private ArgumentCollection arguments = new ArgumentCollection();
    /// <summary>
    /// This constructor sets the owner and binds an ArgumentBinder over this instance. The other
    /// constructor wraps an existing value and leaves owner null.
    /// </summary>
    public LayoutBlock2(ExecutionContext context, ElementOwner owner, ElementBase13 element, byte flags) : base(Mode5.Bound) {
        this.SetOwner(owner);
        SetValue(new ArgumentBinder(context, this, element, flags));
    }
    public LayoutBlock2(Value2 value) : base(value, Mode5.Bound) {
    }
    public ElementOwner LayoutOptions() {
        return this.owner;
    }
    private void SetOwner(ElementOwner value) {
        this.owner = value;
    }
    public ArgumentCollection GetArguments() {
        return this.arguments;
    }
    public override string ToString() {
        // The text is a table prefix followed by the first argument's text, so it needs at least
        // one entry in arguments.
        return string.Format(StringTable5.Lookup(-845003133) + this.arguments[0].GetText(), new object[0]);
    }
}
internal sealed class Invocation2 : ActionBase4, IMatcher2 {
    /// <summary>
    /// Set by MarkDirty. It makes Execute trace the call and lets ShouldSkip check the environment
    /// even when Counter is zero.
    /// </summary>
    internal bool isManual;
    internal Value2 outputBounds;
    internal System.Collections.Generic.List<SegmentInfo> segments;
    internal System.Collections.Generic.List<AnnotationInfo> annotations;
    public override Value2 Execute(Value2 thisValue, Value2[] arguments) {
        ValueBinding2 binding;
        PageContext2 pageContext;
        // Strict functions and Forced mode both set the first ConfigFlags argument for the scope
        // of the call.
        bool suppress = this.Function.IsStrict() || this.Mode == ActionFlags.Forced;
        using (ConfigFlags scope = new ConfigFlags(suppress, true)) {
            try {
                // The finally block calls Context.Leave, so it runs even when any step below
                // throws.
                ModuleInfo module = this.EnterModule(Value2.Undefined);
                if (this.isManual) {
                    ConverterContext converter = module.Converter;
                    string message = string.Format(StringTable5.Lookup(-843807628), (object)this.Function.Name);
                    Diagnostics2.Trace(converter, message);
                }
                this.BindThis(module, thisValue);
                // Reuses the current page context if there is one; otherwise a new one is created
                // for this call.
                pageContext = Context.CurrentPage ?? new PageContext2(Context);
                binding = this.Function.Invoke(pageContext, this, arguments);
                if (binding.Flags == CellFlags.Error) {
                    Diagnostics2.ReportError(this.Context, binding.Kind, binding);
                }
                // When the page context is read-only, the result is stored in the scope under the
                // function environment's context. The stored value is Undefined when the binding
                // flags are 0, and the bound value otherwise.
                if (pageContext.IsReadOnly()) {
                    Context.GetScope().SetValue(this.Function.Environment.GetContext(), binding.Flags == 0 ? Value2.Undefined : binding.Kind);
                }
                // Only a Return binding yields its value. Normal completion, and an Error binding
                // once it is reported, give Undefined.
                if (binding.Flags == CellFlags.Return) {
                    return binding.Kind;
                }
            } finally {
                this.Context.Leave();
            }
            return Value2.Undefined;
        }
    }
    /// <summary>
    /// Returns true only when Counter is non-zero or the call is manual, and the function also has
    /// a non-native environment that is neither ready nor valid.
    /// </summary>
    internal override bool ShouldSkip() {
        if (!BigIntegerHelper.IsNonZero(Counter) && !this.isManual) {
            return false;
        }
        IEnvironment2 environment = Function != null ? Function.Environment : null;
        return environment != null && (!(environment is NativeEnvironment) && !environment.IsReady()) && !environment.IsValid();
    }
    private static ArgumentNode ResolveArgumentNode(CallTarget target) {
        return target.GetCall().GetNode();
    }
    private static ExecutionFrame CreateFrame(ExecutionContext context, ConverterContext converter, object state) {
        return new ExecutionFrame(context);
    }
    internal void MarkDirty() {
        this.isManual = true;
    }
}
/// <summary>
/// Holds a private copy of a SignatureSet list, so later changes to the caller's list do not show
/// here.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Priority(PriorityLevel.Normal)]
internal sealed class HeadingNode {
    private readonly System.Collections.Generic.List<SignatureSet> items;
    internal HeadingNode(System.Collections.Generic.IList<SignatureSet> items) {
        this.items = new System.Collections.Generic.List<SignatureSet>(items);
    }
    /// <summary>
    /// True for an empty list, since Enumerable.All holds vacuously. Otherwise each item's own
    /// AllValid must hold, and checking stops at the first false.
    /// </summary>
    public bool AllValid() {
        return System.Linq.Enumerable.All<SignatureSet>(items, item => item.AllValid());
    }
    /// <summary>
    /// Callers get a read-only view over the same list, not a copy.
    /// </summary>
    public System.Collections.Generic.IList<SignatureSet> GetItems() {
        return this.items.AsReadOnly();
    }
    public string ToText() {
        return HeadingFormatter.Format(this);
    }
    public void WriteTo(System.IO.TextWriter writer, FormatOptions options) {
        new HeadingFormatter().Write(this, writer, options);
    }
    /// <summary>
    /// Same as the two-argument overload with FormatOptions.None.
    /// </summary>
    public void WriteTo(System.IO.TextWriter writer) {
        new HeadingFormatter().Write(this, writer, FormatOptions.None);
    }
}
