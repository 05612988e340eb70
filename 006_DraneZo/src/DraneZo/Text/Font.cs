/*
 * Wraps a font, built either from a parsed font program or from a font resource of a document, and
 * exposes its name, its embedding and subsetting state, text width measurement, export of the raw
 * program and conversion of its dictionary to and from PdfFontInfo. After Initialize has bound a
 * document and a resource and isAccessible is true, the IsEmbedded and IsSubset setters pass
 * changes to the resource and read the resulting state back from it. Before that, they only store
 * flags. The two setters call into each other and raise the handlers registered through
 * AddChangedHandler. ExportFontDescriptor reads a font dictionary into PdfFontInfo and
 * EncodingDescriptor, and the static ExportFontObject writes such a descriptor back as a new
 * indirect dictionary.
 */
namespace DraneZo.Text {
    public sealed class Font {
        private string fontName;
        private bool isEmbedded;
        private bool isSubset;
        private bool isAccessible;
        private bool isInitialized;
        private string fullFontName;
        private DocumentContext document;
        private System.EventHandler changed;
        private Font.FontOptionsHolder options;
        private IFontHost resource;
        private IDocumentNode3 program;
        /// <summary>
        /// Builds a font from a program alone, with no resource or document bound, so isInitialized
        /// stays false and the setters below only store flags. When embed is true and the program
        /// is not a ValueNode2, IsEmbedded is set first. IsSubset is set next, and its setter sets
        /// IsEmbedded again because the subset flag now reads true.
        /// </summary>
        internal Font(IDocumentNode3 program, bool embed = true) {
            this.SetProgram(program);
            this.fontName = this.GetProgram().Author();
            this.isAccessible = true;
            if (embed) {
                if (!(program is ValueNode2)) {
                    this.IsEmbedded = true;
                    this.IsSubset = true;
                }
            }
        }
        /// <summary>
        /// Builds a font for a document resource; Initialize sets every piece of state.
        /// </summary>
        internal Font(DocumentContext document, IFontHost fontHost) {
            this.Initialize(document, fontHost);
        }
        /// <summary>
        /// Adds a handler without a lock. The new handler is combined with the delegate that was
        /// read, and the result is swapped in only if the field still holds that value. If another
        /// thread changed the field in between, CompareExchange returns the newer delegate and the
        /// loop retries with it.
        /// </summary>
        internal void AddChangedHandler(System.EventHandler handler) {
            System.EventHandler b = this.changed;
            System.EventHandler c;
            do {
                c = b;
                System.EventHandler d = (System.EventHandler)(object)System.Delegate.Combine((System.Delegate)c, (System.Delegate)handler);
                b = System.Threading.Interlocked.CompareExchange<System.EventHandler>(ref this.changed, d, c);
            } while ((object)b != (object)c);
        }
        /// <summary>
        /// Uses the same retry loop as AddChangedHandler but with Delegate.Remove. Removing a
        /// handler that was never added leaves the delegate unchanged.
        /// </summary>
        internal void RemoveChangedHandler(System.EventHandler handler) {
            System.EventHandler b = this.changed;
            System.EventHandler c;
            do {
                c = b;
                System.EventHandler d = (System.EventHandler)(object)System.Delegate.Remove((System.Delegate)c, (System.Delegate)handler);
                b = System.Threading.Interlocked.CompareExchange<System.EventHandler>(ref this.changed, d, c);
            } while ((object)b != (object)c);
        }
        internal IFontHost GetResource() {
            return this.resource;
        }
        internal void SetResource(IFontHost value) {
            this.resource = value;
        }
        internal IDocumentNode3 GetProgram() {
            return this.program;
        }
        internal void SetProgram(IDocumentNode3 value) {
            this.program = value;
        }
        public string FontName {
            get {
                return this.fontName;
            }
        }
        /// <summary>
        /// Returns the raw fontName when there is no resource or no layer, or when FontMatcher3
        /// reports the name as simple Latin text. Otherwise it decodes the layer's name value
        /// through EncodedText2 and the resource's GetSubstring.
        /// </summary>
        public string DecodedFontName {
            get {
                IFontHost a = this.GetFontResource();
                if (a is null || a.GetLayer() is null) {
                    return this.fontName;
                }
                if (FontMatcher3.IsSimpleLatinText(this.fontName)) {
                    return this.fontName;
                }
                EncodedText2 b = new EncodedText2((DocumentContext)a, a.GetLayer().GetYuv().GetValue(), false);
                return a.GetSubstring((ITextCursor)b);
            }
        }
        /// <summary>
        /// Gives an empty string rather than null when no resource or layer exists.
        /// </summary>
        public string BaseFont {
            get {
                IFontHost a = this.GetFontResource();
                if (a is null || a.GetLayer() is null) {
                    return string.Empty;
                }
                return a.GetLayer().GetYuv().GetValue();
            }
        }
        /// <summary>
        /// Gives an empty string when no resource is bound; otherwise it reads the message held by
        /// the resource as a FontResource.
        /// </summary>
        public string GetLastFontEmbeddingError() {
            if (this.GetResource() != null) {
                return ((FontResource)this.GetResource()).GetErrorMessage();
            }
            return string.Empty;
        }
        public bool IsEmbedded {
            get {
                return this.isEmbedded;
            }
            set {
                // Clearing embedding clears subsetting first, before the resource is touched.
                if (!value) {
                    this.IsSubset = false;
                }
                // When a resource is bound and accessible, the resource decides the outcome.
                // SetSubset receives the requested value and the stored flag is read back from
                // IsSubset(), so it can differ from the value asked for. A request to enable
                // returns early, with no change event, when IsRestrictedVersion is true.
                if (this.isInitialized && this.isAccessible) {
                    if (value && this.IsRestrictedVersion()) {
                        return;
                    }
                    this.GetResource().SetSubset(value);
                    this.isEmbedded = this.GetResource().IsSubset();
                } else {
                    this.isEmbedded = value;
                }
                // Handlers are copied to a local first, so a concurrent RemoveChangedHandler
                // cannot clear the field between the null check and the call.
                System.EventHandler handler = this.changed;
                if (handler != null) {
                    handler(this, System.EventArgs.Empty);
                }
            }
        }
        public bool IsSubset {
            get {
                // Once bound, accessible and not pending, the state is read live from the
                // resource's IsSymbolic; in every other case the stored flag is returned.
                if (this.isInitialized && this.isAccessible && !this.GetResource().IsPending()) {
                    return this.GetResource().IsSymbolic();
                }
                return this.isSubset;
            }
            set {
                // When bound, accessible and not pending, this calls Prepare or ResetSubset on the
                // resource, refreshes both flags from it and raises the handlers. Otherwise only
                // the flag is stored and no event fires at this point.
                if (this.isInitialized && this.isAccessible && !this.GetResource().IsPending()) {
                    if (value && this.IsRestrictedVersion()) {
                        return;
                    }
                    if (value) {
                        this.GetResource().Prepare();
                    } else {
                        this.GetResource().ResetSubset();
                    }
                    this.isSubset = this.GetResource().IsSymbolic();
                    this.isEmbedded = this.GetResource().IsSubset();
                    System.EventHandler handler = this.changed;
                    if (handler != null) {
                        handler(this, System.EventArgs.Empty);
                    }
                } else {
                    this.isSubset = value;
                }
                // Re-reads through the getter, so the outcome counts, not the request. While
                // subsetting is on and the resource is still pending, the resource's font name is
                // replaced by a name built from GenerateSubsetTag(FontName). Embedding is then
                // forced on, which raises the change event again through the IsEmbedded setter.
                if (this.IsSubset) {
                    if (this.GetResource() != null && this.GetResource().IsPending()) {
                        (this.GetResource() as FontResource).SetFontName(PdfObjectFactory.CreateName(PdfObjectFactory.EncodeName(FontResource.GenerateSubsetTag(this.FontName))));
                    }
                    this.IsEmbedded = true;
                }
            }
        }
        public bool IsAccessible {
            get {
                return this.isAccessible;
            }
        }
        public IFontOptions FontOptions {
            get {
                return this.GetOptions();
            }
        }
        internal IFontHost GetFontResource() {
            return this.GetResource();
        }
        /// <summary>
        /// Prefers the program given to the constructor, falls back to the resource's metrics, and
        /// returns null when neither exists. Save needs a non-null result here.
        /// </summary>
        internal IDocumentNode3 ResolveProgram() {
            if (this.GetProgram() != null) {
                return this.GetProgram();
            }
            if (this.GetResource() != null && this.GetResource().GetMetrics() != null) {
                return this.GetResource().GetMetrics();
            }
            return null;
        }
        /// <summary>
        /// Whenever a resource is bound, its family name is used in place of fontName.
        /// </summary>
        internal string ResolveFontName() {
            if (this.GetResource() is null) {
                return this.FontName;
            }
            return this.GetResource().GetFamilyName();
        }
        /// <summary>
        /// Resets all flags, binds the document and the resource, then derives state from the
        /// resource. isInitialized is set last, so the forwarding paths of IsEmbedded and IsSubset
        /// apply only after every field below is filled.
        /// </summary>
        internal void Initialize(DocumentContext document, IFontHost fontHost) {
            this.isEmbedded = false;
            this.isAccessible = false;
            this.isInitialized = false;
            this.isSubset = false;
            this.document = document;
            this.SetResource(fontHost);
            // The embedded flag is taken from the resource only when it has a descriptor; without
            // one it stays false.
            if (fontHost.GetDescriptor() != null) {
                this.isEmbedded = fontHost.IsSubset();
            }
            this.fontName = fontHost.GetPostScriptName();
            // A null or empty PostScript name is replaced by the Author() of the base font info,
            // when the resource is embedded and has one, and otherwise by the Author() of the font
            // info. Without font info the name stays null or empty.
            if (this.fontName is null || this.fontName == string.Empty) {
                if (fontHost.GetFontInfo() != null) {
                    if (fontHost.IsEmbedded() && fontHost.GetBaseFontInfo() != null) {
                        this.fontName = fontHost.GetBaseFontInfo().Author();
                    } else {
                        this.fontName = fontHost.GetFontInfo().Author();
                    }
                }
            }
            this.isSubset = fontHost.IsSymbolic();
            // For a symbolic resource, PdfElement.SplitPath splits the name and its first part is
            // kept in fontName. fullFontName is then overwritten with the resource's full name.
            if (this.isSubset) {
                PdfElement.SplitPath(this.fontName, out this.fontName, out this.fullFontName);
                this.fullFontName = fontHost.GetFullName();
            }
            // This flag comes from the resource's HasStrikeout result and gates all forwarding in
            // IsEmbedded and IsSubset.
            this.isAccessible = fontHost.HasStrikeout();
            // A freshly created options holder has NotifyAboutFontEmbeddingError set to true, so
            // in that case the resource, taken as a FontResource, receives this font through
            // SetLibraryFont.
            if (this.FontOptions.NotifyAboutFontEmbeddingError) {
                ((FontResource)fontHost).SetLibraryFont(this);
            }
            this.isInitialized = true;
        }
        /// <summary>
        /// Makes a shallow copy: the clone shares the resource, program, document, current handler
        /// delegate and options holder with the original, and that holder's font field still points
        /// at the original.
        /// </summary>
        internal Font CloneFont() {
            return (Font)this.MemberwiseClone();
        }
        /// <summary>
        /// Creates the options holder on first access and reuses it afterwards.
        /// </summary>
        private Font.FontOptionsHolder GetOptions() {
            if (this.options is null) {
                this.options = new Font.FontOptionsHolder(this);
            }
            return this.options;
        }
        /// <summary>
        /// Writes the raw bytes of the first stream of the resolved program's context into the
        /// given stream. This requires ResolveProgram to return a program whose context has at
        /// least one stream.
        /// </summary>
        public void Save(System.IO.Stream stream) {
            byte[] data = CommonHelpers.ReadContentBytes(this.ResolveProgram().Context().GetStreams()[0]);
            stream.Write(data, 0, data.Length);
        }
        /// <summary>
        /// A bound resource measures the text itself. Otherwise an OpenTypeFont with a glyph table
        /// is measured one character at a time: each glyph width is converted to thousandths of an
        /// em, and the sum is scaled by fontSize. Other programs use their FontSet's MeasureText,
        /// and with neither a resource nor a program the width is 0.
        /// </summary>
        public double MeasureString(string str, float fontSize) {
            if (this.GetFontResource() != null) {
                return this.GetFontResource().MeasureText(str, (double)fontSize);
            }
            if (this.GetProgram() != null) {
                double result = 0;
                if (this.GetProgram() is OpenTypeFont) {
                    if ((this.GetProgram() as OpenTypeFont).GetTables().GetGlyphTable() != null) {
                        for (int i = 0; i < str.Length; i++) {
                            GlyphInfo a = this.GetProgram().Encoding().GetGlyph(str[i]);
                            // Characters with no glyph in the encoding add nothing to the width.
                            if (a != (object)null) {
                                double b = this.GetProgram().FontSet().GetGlyphWidth(a);
                                // A width above 2048 units that is also more than twice unitsPerEm
                                // is clamped to one em. Example: with 1000 units per em, a width
                                // of 2500 becomes 1000, while 1500 is kept.
                                if (b > 2048 && b > this.GetProgram().FontSet().GetUnitsPerEm() * 2) {
                                    b = this.GetProgram().FontSet().GetUnitsPerEm();
                                }
                                // Example: a width of 500 at 1000 units per em adds 500, and a
                                // width of 1024 at 2048 units per em also adds 500.
                                result += b / this.GetProgram().FontSet().GetUnitsPerEm() * 1000;
                            }
                        }
                        // Example: a total of 1500 thousandths at fontSize 12 gives 18.
                        return result * fontSize / 1000;
                    }
                }
                return this.GetProgram().FontSet().MeasureText(str, fontSize);
            }
            return 0;
        }
        /// <summary>
        /// Returns true only when a document is bound and its header version equals one fixed
        /// decoded string. In that case IsEmbedded and IsSubset refuse requests to enable.
        /// </summary>
        private bool IsRestrictedVersion() {
            if (this.document is null) {
                return false;
            }
            if (this.document.GetOwner().GetHeader().Version.Equals(StringDecoder2.GetString(1581072409))) {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Returns null when no resource is bound. It also returns null when the resource's
        /// IsVerticalLayout is false, and then adds a warning to result if one was given. Otherwise
        /// the resource dictionary is converted by the private overload.
        /// </summary>
        internal PdfFontInfo ExportFontDescriptor(ExportFieldsOptions options, FieldSerializationResult result) {
            if (this.GetFontResource() is null) {
                return null;
            }
            if (!this.GetFontResource().IsVerticalLayout()) {
                if (result != null) {
                    result.ReportStatus(FieldSerializationStatus.Warning, StringDecoder2.GetString(1580904175));
                }
                return null;
            }
            return this.ExportFontDescriptor(this.GetFontResource().GetDictionary() as INamedValueMap, options, result);
        }
        /// <summary>
        /// Copies four text entries and the encoding into a PdfFontInfo, each only when its key
        /// exists. The keys are the same decoded strings that ExportFontObject writes back. Any
        /// exception while reading yields null rather than a partial result.
        /// </summary>
        private PdfFontInfo ExportFontDescriptor(INamedValueMap a, ExportFieldsOptions b, FieldSerializationResult c) {
            try {
                if (a is null) {
                    return null;
                }
                PdfFontInfo result = new PdfFontInfo();
                if (a.ContainsKey(StringDecoder2.GetString(1580725613))) {
                    result.FontType = CommonHelpers.GetTextEntry(a, StringDecoder2.GetString(1580725613));
                }
                if (a.ContainsKey(StringDecoder2.GetString(1580230355))) {
                    result.Subtype = CommonHelpers.GetTextEntry(a, StringDecoder2.GetString(1580230355));
                }
                if (a.ContainsKey(StringDecoder2.GetString(1580722739))) {
                    result.Name = CommonHelpers.GetTextEntry(a, StringDecoder2.GetString(1580722739));
                }
                if (a.ContainsKey(StringDecoder2.GetString(1580230312))) {
                    result.BaseFont = CommonHelpers.GetTextEntry(a, StringDecoder2.GetString(1580230312));
                }
                if (a.ContainsKey(StringDecoder2.GetString(1580571784))) {
                    IStreamObject enc = a[StringDecoder2.GetString(1580571784)];
                    if (enc != null) {
                        // An encoding given as a name is stored as EncodingName; otherwise an
                        // encoding given as a dictionary is converted into EncodingDict, so at
                        // most one of the two is set.
                        if (enc.GetYuv() != null) {
                            result.EncodingName = enc.GetYuv().GetKey();
                        } else if (enc != null && enc.GetDictionary() != null) {
                            result.EncodingDict = this.ExportEncoding(enc.GetDictionary(), b, c);
                        }
                    }
                }
                return result;
            } catch (System.Exception) {
                return null;
            }
        }
        /// <summary>
        /// Converts an encoding dictionary, with each key copied only if present. Returns null for
        /// a null map.
        /// </summary>
        private EncodingDescriptor ExportEncoding(INamedValueMap a, ExportFieldsOptions b, FieldSerializationResult c) {
            if (a is null) {
                return null;
            }
            EncodingDescriptor result = new EncodingDescriptor();
            if (a.ContainsKey(StringDecoder2.GetString(1580725613))) {
                result.EncodingType = CommonHelpers.GetTextEntry(a, StringDecoder2.GetString(1580725613));
            }
            if (a.ContainsKey(StringDecoder2.GetString(1581129906))) {
                result.BaseEncoding = CommonHelpers.GetTextEntry(a, StringDecoder2.GetString(1581129906));
            }
            if (a.ContainsKey(StringDecoder2.GetString(1580212074))) {
                IStreamObject value = a[StringDecoder2.GetString(1580212074)];
                if (value != null) {
                    if (value.GetSdl() != null) {
                        IMutableNodeList differences = value.GetSdl();
                        // Each array element becomes one ValuePair2 holding either a name or an
                        // integer, in array order. An element that is neither gives an empty pair.
                        // Example: a number followed by two names gives three pairs, with the
                        // number first.
                        result.Differences = new ValuePair2[differences.GetCount()];
                        for (int i = 0; i < differences.GetCount(); i++) {
                            ValuePair2 lastDiff = new ValuePair2();
                            IStreamObject diff = differences[i];
                            if (diff.HasYuv()) {
                                INamedValue name = diff.GetYuv();
                                if (name != null) {
                                    lastDiff.NameValue = name.GetKey();
                                }
                            }
                            if (diff.HasSm()) {
                                INumericValue number = diff.GetSm();
                                if (number != null) {
                                    lastDiff.NumberValue = number.IntValue();
                                }
                            }
                            result.Differences[i] = lastDiff;
                        }
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// Creates a new indirect dictionary with a freshly allocated object number and generation
        /// 0, then sets one name entry for each non-null field of b. A name encoding takes
        /// precedence over a dictionary encoding. Returns the reference, or null if any step
        /// throws, by which point the object number has already been allocated.
        /// </summary>
        internal static IChannelState ExportFontObject(DocumentContext a, PdfFontInfo b, ImportOptions2 c, FieldSerializationResult d) {
            try {
                INamedValueMap encodingDirRaw = PdfObjectFactory.CreateStreamDictionary(a, default(System.Nullable<bool>));
                IChannelState resFontRef = PdfObjectFactory.CreateDictionaryWithParent(a, a.GetOwner().AllocateObjectNumber(), 0, encodingDirRaw);
                if (b.BaseFont != null) {
                    INamedValue bfName = PdfObjectFactory.CreateName(b.BaseFont);
                    encodingDirRaw.SetChild(StringDecoder2.GetString(1580230312), bfName);
                }
                if (b.Name != null) {
                    INamedValue name = PdfObjectFactory.CreateName(b.Name);
                    encodingDirRaw.SetChild(StringDecoder2.GetString(1580722739), name);
                }
                if (b.Subtype != null) {
                    INamedValue subtype = PdfObjectFactory.CreateName(b.Subtype);
                    encodingDirRaw.SetChild(StringDecoder2.GetString(1580230355), subtype);
                }
                if (b.FontType != null) {
                    INamedValue fontType = PdfObjectFactory.CreateName(b.FontType);
                    encodingDirRaw.SetChild(StringDecoder2.GetString(1580725613), fontType);
                }
                if (b.EncodingName != null) {
                    INamedValue encName = PdfObjectFactory.CreateName(b.EncodingName);
                    encodingDirRaw.SetChild(StringDecoder2.GetString(1580571784), encName);
                } else if (b.EncodingDict != null) {
                    WriteEncoding(a, encodingDirRaw, b.EncodingDict, d);
                }
                return resFontRef;
            } catch (System.Exception) {
                return null;
            }
        }
        /// <summary>
        /// Writes the encoding as its own indirect dictionary and links it into b under the
        /// encoding key. Nothing happens when either b or c is null.
        /// </summary>
        private static void WriteEncoding(DocumentContext a, INamedValueMap b, EncodingDescriptor c, FieldSerializationResult result) {
            if (b == null || c == null) {
                return;
            }
            INamedValueMap encodingDirRaw = PdfObjectFactory.CreateStreamDictionary(a, default(System.Nullable<bool>));
            IChannelState encodingRef = PdfObjectFactory.CreateDictionaryWithParent(a, a.GetOwner().AllocateObjectNumber(), 0, encodingDirRaw);
            if (c.EncodingType != null) {
                INamedValue encType = PdfObjectFactory.CreateName(c.EncodingType);
                encodingDirRaw.AddChild(StringDecoder2.GetString(1580725613), encType);
            }
            if (c.BaseEncoding != null) {
                INamedValue baseEnc = PdfObjectFactory.CreateName(c.BaseEncoding);
                encodingDirRaw.AddChild(StringDecoder2.GetString(1581129906), baseEnc);
            }
            // A missing or empty differences array writes no entry.
            if (c.Differences != null && c.Differences.Length != 0) {
                IMutableNodeList diffArray = PdfObjectFactory.CreateArray(a);
                foreach (ValuePair2 d_ in c.Differences) {
                    // A pair with a name writes a name. Only pairs without a name write their
                    // number, and pairs with neither are skipped, so the written array can be
                    // shorter than Differences.
                    if (d_.NameValue != null) {
                        diffArray.Add(PdfObjectFactory.CreateName(d_.NameValue));
                    } else if (d_.NumberValue != null) {
                        diffArray.Add(PdfObjectFactory.CreateNumber(d_.NumberValue.Value));
                    }
                }
                encodingDirRaw.AddChild(StringDecoder2.GetString(1580212074), diffArray);
            }
            b.AddChild(StringDecoder2.GetString(1580571784), (IStreamObject)encodingRef);
        }
        /// <summary>
        /// Holds the options of one font; a change to the flag is passed at once to a bound
        /// resource through SetThrowsOnError.
        /// </summary>
        private sealed class FontOptionsHolder : IFontOptions {
            private readonly Font font;
            private bool notifyAboutFontEmbeddingError = true;
            public FontOptionsHolder(Font font) {
                this.font = font;
            }
            public bool NotifyAboutFontEmbeddingError {
                get {
                    return this.notifyAboutFontEmbeddingError;
                }
                set {
                    this.notifyAboutFontEmbeddingError = value;
                    if (this.font.GetResource() != null) {
                        (this.font.GetResource() as FontResource).SetThrowsOnError(value);
                    }
                }
            }
        }
    }
}
