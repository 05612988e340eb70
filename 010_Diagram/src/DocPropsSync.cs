/*
 * Binds a DocProps object to a field-based base class for seven of its properties, plus Del.
 * RegisterFields gives the base a pair of method-name invokers for each field key. ReadFields
 * walks entries, maps each name to an index through a shared dictionary and calls the matching
 * parameterless method, which loads the value into docProps. WriteAllFields calls the string
 * overloads in a fixed order, and these emit the docProps values under the given key.
 */
using Aspose.Diagram;

internal sealed class DocPropsSync : ElementBase {
    private DocProps docProps;

    /// <summary>
    /// The base receives docProps.adlp() and the owner; docProps is kept because every read and
    /// write below goes through it.
    /// </summary>
    public DocPropsSync(DocProps docProps, DisposableBase2 owner) : base(docProps.adlp(), owner) {
        this.docProps = docProps;
    }

    /// <summary>
    /// Each of the seven keys gets a two-element invoker array bound to this instance; the keys are
    /// the same table strings used by ReadFields and WriteAllFields, so all three must stay in
    /// step.
    /// </summary>
    protected override void RegisterFields() {
        HandlerRegistry outputFormatRegistry = this.abar();
        string outputFormatKey = StringTable.GetString2(-231439216);
        MethodInvoker[] outputFormatHandlers = new MethodInvoker[2];
        outputFormatHandlers[0] = new MethodInvoker(this, StringTable.GetString2(-231439595));
        outputFormatHandlers[1] = new MethodInvoker(this, StringTable.GetString2(-231439745));
        outputFormatRegistry.Register(outputFormatKey, outputFormatHandlers);
        HandlerRegistry lockPreviewRegistry = this.abar();
        string lockPreviewKey = StringTable.GetString2(-231439517);
        MethodInvoker[] lockPreviewHandlers = new MethodInvoker[2];
        lockPreviewHandlers[0] = new MethodInvoker(this, StringTable.GetString2(-231439364));
        lockPreviewHandlers[1] = new MethodInvoker(this, StringTable.GetString2(-231439802));
        lockPreviewRegistry.Register(lockPreviewKey, lockPreviewHandlers);
        HandlerRegistry addMarkupRegistry = this.abar();
        string addMarkupKey = StringTable.GetString2(-231439539);
        MethodInvoker[] addMarkupHandlers = new MethodInvoker[2];
        addMarkupHandlers[0] = new MethodInvoker(this, StringTable.GetString2(-231439414));
        addMarkupHandlers[1] = new MethodInvoker(this, StringTable.GetString2(-231439828));
        addMarkupRegistry.Register(addMarkupKey, addMarkupHandlers);
        HandlerRegistry viewMarkupRegistry = this.abar();
        string viewMarkupKey = StringTable.GetString2(-231439523);
        MethodInvoker[] viewMarkupHandlers = new MethodInvoker[2];
        viewMarkupHandlers[0] = new MethodInvoker(this, StringTable.GetString2(-231439402));
        viewMarkupHandlers[1] = new MethodInvoker(this, StringTable.GetString2(-231439816));
        viewMarkupRegistry.Register(viewMarkupKey, viewMarkupHandlers);
        HandlerRegistry previewQualityRegistry = this.abar();
        string previewQualityKey = StringTable.GetString2(-231439570);
        MethodInvoker[] previewQualityHandlers = new MethodInvoker[2];
        previewQualityHandlers[0] = new MethodInvoker(this, StringTable.GetString2(-231439453));
        previewQualityHandlers[1] = new MethodInvoker(this, StringTable.GetString2(-231439867));
        previewQualityRegistry.Register(previewQualityKey, previewQualityHandlers);
        HandlerRegistry previewScopeRegistry = this.abar();
        string previewScopeKey = StringTable.GetString2(-231439557);
        MethodInvoker[] previewScopeHandlers = new MethodInvoker[2];
        previewScopeHandlers[0] = new MethodInvoker(this, StringTable.GetString2(-231439484));
        previewScopeHandlers[1] = new MethodInvoker(this, StringTable.GetString2(-231439634));
        previewScopeRegistry.Register(previewScopeKey, previewScopeHandlers);
        HandlerRegistry docLangIdRegistry = this.abar();
        string docLangIdKey = StringTable.GetString2(-231437296);
        MethodInvoker[] docLangIdHandlers = new MethodInvoker[2];
        docLangIdHandlers[0] = new MethodInvoker(this, StringTable.GetString2(-231439469));
        docLangIdHandlers[1] = new MethodInvoker(this, StringTable.GetString2(-231439627));
        docLangIdRegistry.Register(docLangIdKey, docLangIdHandlers);
    }

    protected override void ReadFields() {
        TokenReader reader = new TokenReader();
        // Each pass asks for the next entry; a null name from ooh() skips that entry instead of
        // ending the loop.
        while (this.abap().eyo(reader, StringTable.GetString2(-231439231))) {
            string name;
            if (((name = reader.ooh()) == null)) {
                continue;
            }
            // The name-to-index map is built on first use and stored in a static field, so all
            // instances share it; its capacity of 7 matches the seven keys.
            if (LookupTables.acad == null) {
                System.Collections.Generic.Dictionary<string, int> fieldIndexes = new System.Collections.Generic.Dictionary<string, int>(7);
                fieldIndexes.Add(StringTable.GetString2(-231439216), 0);
                fieldIndexes.Add(StringTable.GetString2(-231439517), 1);
                fieldIndexes.Add(StringTable.GetString2(-231439539), 2);
                fieldIndexes.Add(StringTable.GetString2(-231439523), 3);
                fieldIndexes.Add(StringTable.GetString2(-231439570), 4);
                fieldIndexes.Add(StringTable.GetString2(-231439557), 5);
                fieldIndexes.Add(StringTable.GetString2(-231437296), 6);
                LookupTables.acad = fieldIndexes;
            }
            int value;
            // Names that are not in the map are skipped, so an unrecognised field does not stop
            // the read.
            if (!LookupTables.acad.TryGetValue(name, out value)) {
                continue;
            }
            // Example: a name equal to the key mapped to index 4 calls WritePreviewQuality(),
            // which loads PreviewQuality.
            switch (value) {
                case 0:
                this.WriteOutputFormat();
                break;
                case 1:
                this.WriteLockPreview();
                break;
                case 2:
                this.WriteAddMarkup();
                break;
                case 3:
                this.WriteViewMarkup();
                break;
                case 4:
                this.WritePreviewQuality();
                break;
                case 5:
                this.WritePreviewScope();
                break;
                case 6:
                this.WriteDocLangId();
                break;
            }
        }
    }

    /// <summary>
    /// Fields are written in index order 0 to 6, each under the same key that ReadFields maps, so
    /// reading and writing match.
    /// </summary>
    protected override void WriteAllFields() {
        this.WriteOutputFormat(StringTable.GetString2(-231439216));
        this.WriteLockPreview(StringTable.GetString2(-231439517));
        this.WriteAddMarkup(StringTable.GetString2(-231439539));
        this.WriteViewMarkup(StringTable.GetString2(-231439523));
        this.WritePreviewQuality(StringTable.GetString2(-231439570));
        this.WritePreviewScope(StringTable.GetString2(-231439557));
        this.WriteDocLangId(StringTable.GetString2(-231437296));
    }

    /// <summary>
    /// The current Del value is passed into eyo, and the result replaces it.
    /// </summary>
    protected override void ReadDel() {
        this.docProps.Del = this.abap().eyo(StringTable.GetString2(-231419205), this.docProps.Del);
    }

    protected override void WriteDel() {
        this.abaq().snw(StringTable.GetString2(-231419205), this.docProps.Del);
    }

    /// <summary>
    /// This loads rather than writes: fuq handles the Ufe part of OutputFormat, and then Value is
    /// set by casting abap().eyv() to OutputFormatValue.
    /// </summary>
    public void WriteOutputFormat() {
        this.fuq(this.docProps.OutputFormat.Ufe);
        this.docProps.OutputFormat.Value = (OutputFormatValue)this.abap().eyv();
    }

    /// <summary>
    /// Single-value fields pass the whole property object to fuq; only OutputFormat and
    /// PreviewScope are split into Ufe plus an enum Value.
    /// </summary>
    public void WriteLockPreview() {
        this.fuq(this.docProps.LockPreview);
    }

    public void WriteAddMarkup() {
        this.fuq(this.docProps.AddMarkup);
    }

    public void WriteViewMarkup() {
        this.fuq(this.docProps.ViewMarkup);
    }

    public void WritePreviewQuality() {
        this.fuq(this.docProps.PreviewQuality);
    }

    /// <summary>
    /// Follows the same two-step pattern as WriteOutputFormat(), but the result is cast to
    /// PreviewScopeValue.
    /// </summary>
    public void WritePreviewScope() {
        this.fuq(this.docProps.PreviewScope.Ufe);
        this.docProps.PreviewScope.Value = (PreviewScopeValue)this.abap().eyv();
    }

    public void WriteDocLangId() {
        this.fuq(this.docProps.DocLangID);
    }

    /// <summary>
    /// Emits under the given name; the enum Value is converted to int so it can be passed to fuq
    /// together with Ufe.
    /// </summary>
    public void WriteOutputFormat(string name) {
        this.fuq(name, this.docProps.OutputFormat.Ufe, (int)this.docProps.OutputFormat.Value);
    }

    /// <summary>
    /// Single-value fields use the two-argument fuq overload with the stored property object.
    /// </summary>
    public void WriteLockPreview(string name) {
        this.fuq(name, this.docProps.LockPreview);
    }

    public void WriteAddMarkup(string name) {
        this.fuq(name, this.docProps.AddMarkup);
    }

    public void WriteViewMarkup(string name) {
        this.fuq(name, this.docProps.ViewMarkup);
    }

    public void WritePreviewQuality(string name) {
        this.fuq(name, this.docProps.PreviewQuality);
    }

    /// <summary>
    /// Mirrors WriteOutputFormat(string): it passes Ufe plus the enum converted to int.
    /// </summary>
    public void WritePreviewScope(string name) {
        this.fuq(name, this.docProps.PreviewScope.Ufe, (int)this.docProps.PreviewScope.Value);
    }

    public void WriteDocLangId(string name) {
        this.fuq(name, this.docProps.DocLangID);
    }
}
