/// <summary>
/// Page-level node over a lazily loaded dictionary; every accessor reads or writes entries of
/// GetHost(), and several results are cached in fields that are not invalidated when the dictionary
/// changes.
/// </summary>
internal sealed class DocumentNode : LazyPdfObject, IDocumentNode, IChannelState, IStreamObject, DocumentContext {
    /* Fields */
    private IElementNode context;
    private IObjectDictionary events;
    private IDocumentCollection handler;
    private XmpDictionary xmp;
    private ManifestIndex manifest;

    /// <summary>
    /// Guards only the manifest creation; the other cached fields are set without locking.
    /// </summary>
    private object syncRoot = new object();

    /* Constructors */

    public DocumentNode(IChannelState channel) : base((DocumentContext)channel, channel.ObjectNumber(), channel.Generation()) { }

    /* Properties */

    [System.Runtime.CompilerServices.SpecialName]
    public INamedValueMap GetHost() {
        return GetDictionary();
    }

    [System.Runtime.CompilerServices.SpecialName]
    public INamedValue GetDefinition() {

        // Returns null when the key is absent, so callers must handle a missing entry.
        if (!GetHost().ContainsKey(StringDecoder2.GetString(1581236023)))

            return null;

        return GetHost().GetChild(StringDecoder2.GetString(1581236023)).GetYuv();

    }

    [System.Runtime.CompilerServices.SpecialName]
    public void SetDefinition(INamedValue definition) {

        // An existing entry keeps its object and only has its value replaced; otherwise the passed
        // object is stored as a new child.
        if (GetHost().ContainsKey(StringDecoder2.GetString(1581236023)))
            GetHost()[StringDecoder2.GetString(1581236023)].GetYuv().SetValue(definition.GetKey());

        else
            GetHost().SetChild(StringDecoder2.GetString(1581236023), (IStreamObject)definition);

    }

    [System.Runtime.CompilerServices.SpecialName]
    public ITreeNavigator GetContext() {

        // Cached after the first call, so later changes to that entry are not reflected here.
        if (context == null)
            context = PdfObjectFactory.CreateFormField(GetHost().GetChild(StringDecoder2.GetString(1580717382)).GetWav());

        return context;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public FieldKind3 GetMetadata() {
        // A missing entry maps to the zero value of FieldKind3.
        if (!GetHost().ContainsKey(StringDecoder2.GetString(1580230463)))
            return 0;

        return PdfUtility.ParseFieldType(GetHost().GetChild(StringDecoder2.GetString(1580230463)).GetYuv().GetValue());

    }

    [System.Runtime.CompilerServices.SpecialName]
    public void SetMetadata(FieldKind3 kind) {
        INamedValue name = PdfObjectFactory.CreateName(PdfUtility.FormatFieldType(kind));

        // The value is written into the existing entry only when it is present and HasWav() holds;
        // otherwise a new child is added.
        if (GetHost().ContainsKey(StringDecoder2.GetString(1580230463)) && GetHost().GetChild(StringDecoder2.GetString(1580230463)).HasWav())

            GetHost().GetChild(StringDecoder2.GetString(1580230463)).GetWav().Value(name);

        else
            GetHost().AddChild(StringDecoder2.GetString(1580230463), (IStreamObject)name);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public ManifestIndex GetManifest() {
        // The null test is repeated inside the lock, so only one index is built and shared.
        if (manifest == null) {

            lock (syncRoot)

                if (manifest == null)
                    manifest = new ManifestIndex(GetDictionary());
        }

        return manifest;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public INamedValueMap GetPrevious() {

        if (!GetHost().ContainsKey(StringDecoder2.GetString(1581182821)))

            return null;

        return GetHost().GetChild(StringDecoder2.GetString(1581182821)).GetDictionary();
    }

    [System.Runtime.CompilerServices.SpecialName]
    public INamedValueMap GetTarget() {

        if (!GetHost().ContainsKey(StringDecoder2.GetString(1580230404)))

            return null;

        return GetHost().GetChild(StringDecoder2.GetString(1580230404)).GetDictionary();
    }

    [System.Runtime.CompilerServices.SpecialName]
    public IMutableNodeList GetFill() {

        if (!GetHost().ContainsKey(StringDecoder2.GetString(1580230604)))

            return null;

        return GetHost().GetChild(StringDecoder2.GetString(1580230604)).GetSdl();
    }

    public ICollectionSource GetPendingItem() {
        // GetValue() returns null when the entry is absent, which is reported as no pending item.
        if (GetValue() == null || !GetValue().HasSdl())

            return null;

        return PdfObjectFactory.CreateOperator(GetValue().GetSdl());

    }

    public void SetPendingItem(ICollectionSource item) {

        SetValue(item);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public IStreamObject GetValue() {

        if (!GetHost().ContainsKey(StringDecoder2.GetString(1580230594)))

            return null;

        return GetHost().GetChild(StringDecoder2.GetString(1580230594));

    }

    [System.Runtime.CompilerServices.SpecialName]
    public void SetValue(IStreamObject value) {
        // Passing null removes the entry instead of storing a null value.
        if (value == null) {
            GetHost().RemoveChild(StringDecoder2.GetString(1580230594));
            return;
        }

        // Only values that expose either an Sdl or a dictionary are accepted; anything else throws
        // ArgumentException.
        if (value.GetSdl() == null && value.GetDictionary() == null)
            throw new System.ArgumentException();

        if (GetHost().ContainsKey(StringDecoder2.GetString(1580230594)))

            GetHost().AddChild(StringDecoder2.GetString(1580230594), value);

        else
            GetHost().SetChild(StringDecoder2.GetString(1580230594), value);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public INamedValueMap GetSibling() {

        INamedValueMap sibling;
        try {

            // Any exception while reading the entry is swallowed and reported as null.
            sibling = GetHost().ContainsKey(StringDecoder2.GetString(1580230631)) ? GetHost().GetChild(StringDecoder2.GetString(1580230631)).GetDictionary() : null;

        } catch (System.Exception) {

            sibling = null;
        }

        return sibling;
    }

    public IObjectDictionary GetEvents(bool create) {
        if (events == null) {

            // Reuses an existing entry only if it resolves to a dictionary; an entry of another
            // type is treated as missing.
            if (GetHost().ContainsKey(StringDecoder2.GetString(1580230524)) && GetHost()[StringDecoder2.GetString(1580230524)].GetDictionary() != null)

                events = PdfObjectFactory.CreateObjectDictionary(GetHost().GetChild(StringDecoder2.GetString(1580230524)).GetDictionary());

            else if (create) {

                // Creates a fresh dictionary, wraps it in a new indirect object with the next free
                // object number and generation 0, and stores it in the host.
                events = PdfObjectFactory.CreateObjectDictionary((DocumentContext)this);

                IChannelState entry = PdfObjectFactory.CreateDictionaryWithParent((DocumentContext)this, GetDocument().NextObjectNumber(), 0, (IStreamObject)events);

                GetHost().SetChild(StringDecoder2.GetString(1580230524), (IStreamObject)entry);
            } else {

                // Without create, a missing entry yields null and nothing is cached, so a later
                // call checks again.
                return null;
            }
        }

        return events;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public IObjectDictionary GetEvents() {
        if (events == null) {

            // Unlike GetEvents(bool), this overload always creates the entry when it is missing.
            if (GetHost().ContainsKey(StringDecoder2.GetString(1580230524)) && GetHost()[StringDecoder2.GetString(1580230524)].GetDictionary() != null)

                events = PdfObjectFactory.CreateObjectDictionary(GetHost().GetChild(StringDecoder2.GetString(1580230524)).GetDictionary());

            else
                return GetEvents(true);
        }

        return events;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public IDocumentCollection GetHandler() {

        // Resolved only once; Flush() clears the cache together with the entry.
        if (handler == null && GetHost().ContainsKey(StringDecoder2.GetString(1580205862)) && GetHost()[StringDecoder2.GetString(1580205862)].GetDictionary() != null) {

            IStreamObject entry = GetHost().GetChild(StringDecoder2.GetString(1580205862));

            // Prefers the Wav form of the entry and falls back to its dictionary.
            if (entry.HasWav())

                handler = PdfObjectFactory.CreateFieldFromTextWidget(entry.GetWav());

            else
                handler = PdfObjectFactory.CreateFieldFromTextWidget(entry.GetDictionary());
        }

        return handler;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public INamedValueMap GetNext() {

        if (!GetHost().ContainsKey(StringDecoder2.GetString(1580230512)))

            return null;

        return GetHost().GetChild(StringDecoder2.GetString(1580230512)).GetDictionary();
    }

    [System.Runtime.CompilerServices.SpecialName]
    public IChannelState GetSelection() {

        if (!GetHost().ContainsKey(StringDecoder2.GetString(1580230644)))

            return null;

        return GetHost().GetChild(StringDecoder2.GetString(1580230644)).GetWav();
    }

    [System.Runtime.CompilerServices.SpecialName]
    public PdfStream GetLayout() {

        return GetHost().GetLayout();
    }

    [System.Runtime.CompilerServices.SpecialName]
    public void SetLayout(PdfStream layout) {
        if (layout == null)

            return;

        // Replaces the cached XMP with one parsed from the decoded content; the dictionary entry
        // itself is not changed here. A null argument is ignored.
        xmp = new XmpDictionary(layout.GetContent().GetDecodedStream());
    }

    [System.Runtime.CompilerServices.SpecialName]
    public XmpDictionary GetBrush() {
        if (xmp == null) {
            if (GetLayout() != null) {

                // Rewinds to 0 before parsing because the decoded stream may already have been
                // read. A null stream leaves xmp null, so the next call tries again.
                using (GetLayout().GetContent()) {

                    System.IO.Stream stream = GetLayout().GetContent().GetDecodedStream();

                    if (stream != null) {

                        stream.Seek(0, System.IO.SeekOrigin.Begin);
                    
                        this.xmp = new XmpDictionary(stream);
                    }
                }
            } else {

                // With no stream present, an empty dictionary is created and written back right
                // away, so the entry exists afterwards.
                xmp = new XmpDictionary();

                Paint(xmp, false);
            }
        }

        return xmp;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public void SetBrush(XmpDictionary brush) {

        // Stores the new dictionary and serialises it into the metadata stream immediately.
        xmp = brush;

        Paint(xmp, false);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public object GetTag() {

        if (!GetHost().ContainsKey(StringDecoder2.GetString(1581167608)))

            return null;

        return GetHost().GetChild(StringDecoder2.GetString(1581167608));
    }

    /* Methods */

    public void Paint(XmpDictionary dictionary, bool release) {

        PdfStream stream = null;

        // Reuses the existing stream object when the entry points to one. With release set, an
        // entry that has no stream is removed from the document before a new stream is created.
        if (GetHost().ContainsKey(StringDecoder2.GetString(1581192042))) {

            IChannelState existing = GetHost().GetChild(StringDecoder2.GetString(1581192042)).GetWav();

            if (existing != null) {

                stream = existing.GetAbma();

                if (stream == null && release) {

                    GetDocument().RemoveObject(existing);
                }
            }
        }

        System.IO.MemoryStream buffer = new System.IO.MemoryStream();

        // The XMP is serialised first; the bytes either seed a new stream or are re-encoded into
        // the existing one.
        dictionary.SaveSchema(buffer, 0);

        if (stream == null)

            stream = PdfObjectFactory.CreateStreamFromBytesWithSave((DocumentContext) this, default(ObjectKind3), buffer.ToArray(), true);

        else {

            IStreamFilter2 filter = ResultFactory3.CreateByKind(default(ObjectKind3));
            ObjectFactory8.Create(default(ObjectKind3));

            INamedValueMap parameters = new DictionaryNode((DocumentContext) stream);

            stream.GetContent().Encode(filter, parameters, buffer);
        }

        // Runs on both paths so the host entry and the stream's two path references always agree.
        GetHost().SetChild(StringDecoder2.GetString(1581192042), (IStreamObject)stream.GetPdfValue());
        ((INamedValueMap)stream).AddChild(StringDecoder2.GetString(1580725613), (IStreamObject)new PathReference(StringDecoder2.GetString(1581192042)));
        ((INamedValueMap)stream).AddChild(StringDecoder2.GetString(1580230355), (IStreamObject)new PathReference(StringDecoder2.GetString(1581156906)));
    }

    private void ResetExistingStream(bool reset) {

        if (reset && GetHost().ContainsKey(StringDecoder2.GetString(1581192042))) {

            IChannelState existing = GetHost().GetChild(StringDecoder2.GetString(1581192042)).GetWav();

            // Replaces the old object's content with an empty value under the same object number
            // and generation.
            if (existing != null)

                new LazyPdfObject((DocumentContext)existing, existing.ObjectNumber(), existing.Generation(), (IStreamObject)new ValueProvider2());
        }
    }

    public void PaintBytes(byte[] data, bool reset) {

        // The new stream is created before the old one is reset and then added under the same key.
        PdfStream stream = PdfObjectFactory.CreateStreamFromBytesWithSave((DocumentContext) this, default(ObjectKind3), data, true);

        ResetExistingStream(reset);

        GetHost().AddChild(StringDecoder2.GetString(1581192042), (IStreamObject)stream.GetPdfValue());
        ((INamedValueMap)stream).AddChild(StringDecoder2.GetString(1580725613), (IStreamObject)new PathReference(StringDecoder2.GetString(1581192042)));
        ((INamedValueMap)stream).AddChild(StringDecoder2.GetString(1580230355), (IStreamObject)new PathReference(StringDecoder2.GetString(1581156906)));
    }

    public void Flush() {

        // Removing the entry alone would leave a stale handler cached, so the field is cleared as
        // well.
        GetDictionary().RemoveChild(StringDecoder2.GetString(1580205862));

        handler = null;
    }

    public void Bind(string name, IStreamObject value) {
        // Null or empty names are ignored without an error.
        if (string.IsNullOrEmpty(name))

            return;

        INamedValueMap resources = GetPrevious();

        if (resources == null) {

            // With no resource dictionary yet, a new one is created holding just this entry and
            // attached to the host.
            resources = PdfObjectFactory.CreateStreamDictionary((DocumentContext)this, default(bool?));

            resources.SetChild(name, value);

            GetHost().SetChild(StringDecoder2.GetString(1581182821), (IStreamObject)resources);

            return;
        }

        if (resources.ContainsKey(name))

            resources.AddChild(name, value);

        else
            resources.SetChild(name, value);
    }
}
