/*
 * Wraps one font, reached either through a font program or through a text context (the "font
 * dictionary") plus its document node, and exposes its name, embedding and subset state, width
 * measurement, saving, and export to or rebuild from a serializable FontDictionary. Initialize is
 * the path for fonts taken from a document: it reads the name, embedding, subset and accessibility
 * state from the text context and then sets isSlantedFont_. That flag, together with
 * isAccessible_, makes the IsEmbedded and IsSubset setters pass changes to the text context and
 * read back the state it reports, instead of only storing the value. Every change made through
 * those setters, except one refused by the license check, raises the handlers registered through
 * AddStateChangedHandler.
 */
using System;
using System.IO;
using System.Text;

namespace DraneZo.Text
{
    /// <summary>
    /// Represents a font.
    /// </summary>
    public sealed class Font
    {
        private System.String fontName_;
        private System.Boolean isEmbedded_;
        private System.Boolean isSubset_;
        private System.Boolean isAccessible_;
        private System.Boolean isSlantedFont_;
        private System.String encodingName_;
        /// <summary>
        /// Document node given to Initialize; IsLicenseOldVersion treats a null value as "not old".
        /// </summary>
        private IDocumentNode md_;
        /// <summary>
        /// Combined delegate of state-changed handlers; it is changed only through the
        /// compare-exchange loops below.
        /// </summary>
        private EventHandler fontEmbeddingChanged_;
        /// <summary>
        /// Created lazily by getOptions, so the first read of FontOptions builds it.
        /// </summary>
        private FontOptionsImpl fontOptions_;

        private ITextContext fontEngine;

        private IPageElement2 font;

        /// <summary>
        /// Builds a font from a program alone; the name comes from the program's label, and the
        /// font counts as accessible because a program is present. When embedding is allowed and
        /// the program is not an EmbeddedFontProgram, the font is marked embedded and subset
        /// through the property setters, which also raise the change handlers.
        /// </summary>
        internal Font(IPageElement2 font, bool allowEmbedAndSubset = true)
        {
            SetFontProgram(font);
            this.fontName_ = GetFontProgram().GetLabel();
            this.isAccessible_ = true;
            if (allowEmbedAndSubset)
            {
                if (!(font is EmbeddedFontProgram))
                {
                    this.IsEmbedded = true;
                    this.IsSubset = true;
                }
            }
        }

        /// <summary>
        /// Builds a font backed by a text context; all state is filled in by Initialize.
        /// </summary>
        internal Font(IDocumentNode md, ITextContext fontEngine)
        {
            Initialize(md, fontEngine);
        }


        /// <summary>
        /// Adds a handler without a lock: it reads the current delegate, combines it with the new
        /// one and swaps the result in only if the field still holds the value read; if another
        /// thread changed it in between, the loop retries with the fresh value.
        /// </summary>
        internal void AddStateChangedHandler(EventHandler fontChanged)
        {
            EventHandler oldValue;
            EventHandler newValue;
            do
            {
                oldValue = fontEmbeddingChanged_;
                newValue = (EventHandler)Delegate.Combine(oldValue, fontChanged);
            } while (System.Threading.Interlocked.CompareExchange<EventHandler>(ref fontEmbeddingChanged_, newValue, oldValue) != oldValue);
        }

        /// <summary>
        /// Same retry loop as AddStateChangedHandler, using Delegate.Remove; removing a handler
        /// that was never added leaves the list unchanged.
        /// </summary>
        internal void RemoveStateChangedHandler(EventHandler fontChanged)
        {
            EventHandler oldValue;
            EventHandler newValue;
            do
            {
                oldValue = fontEmbeddingChanged_;
                newValue = (EventHandler)Delegate.Remove(oldValue, fontChanged);
            } while (System.Threading.Interlocked.CompareExchange<EventHandler>(ref fontEmbeddingChanged_, newValue, oldValue) != oldValue);
        }

        internal ITextContext GetFontDictionary()
        {
            return fontEngine;
        }

        internal void SetFontDictionary(ITextContext _fontEngine)
        {
            fontEngine = _fontEngine;
        }

        internal IPageElement2 GetFontProgram()
        {
            return font;
        }

        internal void SetFontProgram(IPageElement2 _font)
        {
            font = _font;
        }


        /// <summary>
        /// Gets name of the font.
        /// </summary>
        public string FontName
        {
            get
            {
                return fontName_;
            }
        }

        /// <summary>
        /// Returns the stored name unchanged when there is no text context or descriptor, or when
        /// CharClass judges the name simple; only otherwise is the descriptor's text wrapped and
        /// decoded by the text context.
        /// </summary>
        public string DecodedFontName
        {
            get
            {
                ITextContext fontEngine = GetActiveDictionary();
                if (fontEngine == null || fontEngine.GetDescriptor() == null)
                {
                    return fontName_;
                }
                if (CharClass.IsSimpleName(fontName_))
                {
                    return fontName_;
                }
                var gridValueName = new AlternateTextObject((IDocumentNode)fontEngine, fontEngine.GetDescriptor().GetChildren2().GetText(), false);
                return fontEngine.DecodeName(gridValueName);
            }
        }

        /// <summary>
        /// Returns font base name.
        /// Will be empty string if the font is not known by engine.
        /// </summary>
        public string BaseFont
        {
            get
            {
                ITextContext fontEngine = GetActiveDictionary();
                if (fontEngine == null || fontEngine.GetDescriptor() == null)
                    return string.Empty;
                return fontEngine.GetDescriptor().GetChildren2().GetText();
            }
        }

        /// <summary>
        /// If font embedding was unsuccessful and <see cref="IsEmbedded"/> is false, get the reason of error.
        /// </summary>
        public string GetLastFontEmbeddingError()
        {
            if (GetFontDictionary() != null)
                return ((EmbeddableFontDictionary)GetFontDictionary()).GetLastEmbeddingError();
            return string.Empty;
        }

        /// <summary>
        /// Always false if font was not allowed to embed or embed was unsuccessful.
        /// </summary>
        public bool IsEmbedded
        {
            // Reports the cached flag, which the setters and Initialize keep in step with the text
            // context.
            get
            {
                return isEmbedded_;
            }
            // Setting false first clears IsSubset, because a subset cannot exist without
            // embedding. In the text-context branch the stored value is whatever the context
            // reports after the request, so it can differ from the value asked for.
            set
            {
                if (!value)
                    IsSubset = false;

                if (isSlantedFont_ && isAccessible_)
                {
                    // Turning embedding on is refused when the license check matches; the method
                    // returns before any state changes or handlers run, so no event is raised.
                    if (value && IsLicenseOldVersion())
                        return;

                    GetFontDictionary().SetEmbedded(value);
                    isEmbedded_ = GetFontDictionary().IsFontEmbedded();
                }
                else
                    isEmbedded_ = value;

                EventHandler handler = fontEmbeddingChanged_;
                if (handler != null)
                    handler(this, System.EventArgs.Empty);
            }
        }

        /// <summary>
        /// Gets or sets whether a subset of the font is embedded in the pdf or not.
        /// Always false if font was not allowed to embedded or embed was unsuccessful.
        /// </summary>
        public bool IsSubset
        {
            // Once initialized and accessible, a font whose text context is not built-in reports
            // the context's live subset state rather than the cached field.
            get
            {
                if (isSlantedFont_ && isAccessible_ && !GetFontDictionary().IsBuiltIn())
                    return GetFontDictionary().IsSubsetFont();
                return isSubset_;
            }
            // In the text-context branch, subset state is applied first, then both flags are read
            // back and handlers run; otherwise only the field is stored.
            set
            {
                if (isSlantedFont_ && isAccessible_ && !GetFontDictionary().IsBuiltIn())
                {
                    if (value && IsLicenseOldVersion())
                        return;
                    if (value)
                        GetFontDictionary().EnableSubset();
                    else
                        GetFontDictionary().DisableSubset();
                    isSubset_ = GetFontDictionary().IsSubsetFont();
                    isEmbedded_ = GetFontDictionary().IsFontEmbedded();
                    EventHandler handler = fontEmbeddingChanged_;
                    if (handler != null)
                        handler(this, System.EventArgs.Empty);
                }
                else
                    isSubset_ = value;

                // A subset implies embedding, so IsEmbedded is forced on. Trace: setting IsSubset
                // to true calls the IsEmbedded setter with true, which does not touch IsSubset
                // again, so the two setters do not recurse. For a built-in text context, the base
                // font name is first replaced with a subset name derived from FontName.
                if (IsSubset)
                {
                    if (GetFontDictionary() != null && GetFontDictionary().IsBuiltIn())
                    {
                        (GetFontDictionary() as EmbeddableFontDictionary).SetBaseFont(PdfObjectFactory.CreateName(PdfObjectFactory.EscapeName(EmbeddableFontDictionary.CreateSubsetName(FontName))));
                    }
                    IsEmbedded = true;
                }
            }
        }

        /// <summary>
        /// Returns true if had been a font program loaded. (Not all standard fonts)
        /// </summary>
        public bool IsAccessible
        {
            get
            {
                return isAccessible_;
            }
        }

        /// <summary>
        /// Set configurable parameters of font
        /// </summary>
        public IFontOptions FontOptions
        {
            get
            {
                return getOptions();
            }
        }

        /// <summary>
        /// Single point through which the measuring, naming and export code reaches the text
        /// context.
        /// </summary>
        internal ITextContext GetActiveDictionary()
        {
            return GetFontDictionary();
        }

        /// <summary>
        /// Prefers the program set directly; otherwise uses the text context's embedded program;
        /// null when neither exists.
        /// </summary>
        internal IPageElement2 GetEffectiveProgram()
        {
            if (GetFontProgram() != null)
            {
                return GetFontProgram();
            }
            if (GetFontDictionary() != null && GetFontDictionary().GetEmbeddedProgram() != null)
            {
                return GetFontDictionary().GetEmbeddedProgram();
            }
            return null;
        }

        /// <summary>
        /// With a text context, the name comes from the context rather than from the stored
        /// fontName_.
        /// </summary>
        internal string GetFontNameOrDefault()
        {
            if (GetFontDictionary() == null)
                return FontName;
            return GetFontDictionary().GetFontName();
        }

        /// <summary>
        /// Resets every flag before reading the text context, so calling it on a font built from a
        /// program replaces the state set by that constructor. The text context must not be null,
        /// since it is dereferenced immediately.
        /// </summary>
        internal void Initialize(IDocumentNode md, ITextContext fontEngine)
        {
            isEmbedded_ = false;
            isAccessible_ = false;
            isSlantedFont_ = false;
            isSubset_ = false;
            md_ = md;

            SetFontDictionary(fontEngine);

            // The embedding state is taken from the context only when a font file is present;
            // otherwise it stays false.
            if (fontEngine.GetFontFile() != null)
            {
                isEmbedded_ = fontEngine.IsFontEmbedded();
            }
            fontName_ = fontEngine.GetBaseFontName();
            // Name fallback when the base font name is null or empty and a margin exists: a
            // composite font with a descendant uses the descendant's label; any other font uses
            // the margin's label.
            if (fontName_ == null || fontName_ == String.Empty)
            {
                if (fontEngine.GetMargin() != null)
                {
                    if (fontEngine.IsComposite() && fontEngine.GetDescendantFont() != null)
                    {
                        fontName_ = fontEngine.GetDescendantFont().GetLabel();
                    }
                    else
                    {
                        fontName_ = fontEngine.GetMargin().GetLabel();
                    }
                }
            }
            isSubset_ = fontEngine.IsSubsetFont();
            // For subset fonts the name is split into its name part and a second part, and the
            // stored name keeps only the name part. The second part is then replaced by the
            // context's encoding name.
            if (isSubset_)
            {
                FontBuilder.SplitSubsetName(fontName_, out fontName_, out encodingName_);
                encodingName_ = fontEngine.GetEncodingName();
            }
            isAccessible_ = fontEngine.HasFontProgram();
            // The options are created here on first use, and their notify flag starts true, so by
            // default the font registers itself with the text context for embedding-error
            // reporting.
            if (FontOptions.NotifyAboutFontEmbeddingError)
            {
                ((EmbeddableFontDictionary)fontEngine).RegisterFont(this);
            }
            // Set last, so the setters' text-context branch is used only after the fields above
            // are filled.
            isSlantedFont_ = true;
        }


        /// <summary>
        /// A shallow copy: the flags are copied, but the text context, program, options object and
        /// handler list are shared with the original.
        /// </summary>
        internal Font Clone()
        {
            return (Font)MemberwiseClone();
        }

        private FontOptionsImpl getOptions()
        {
            if (fontOptions_ == null)
            {
                fontOptions_ = new FontOptionsImpl(this);
            }
            return fontOptions_;
        }


        /// <summary>
        /// Save font in stream.
        /// </summary>
        /// <param name="stream">Stream contains font data.</param>
        public void Save(Stream stream)
        {
            // Writes the bytes of the first font file of the effective program, taken through its
            // margin; no other font files are written.
            byte[] fontBytes = DocumentNamer.ReadBytes(GetEffectiveProgram().GetMargin().GetFontFiles()[0]);
            stream.Write(fontBytes, 0, fontBytes.Length);
        }


        /// <summary>
        /// Calculates the width of string when drawn (in points).
        /// </summary>
        /// <param name="str">String that will be draw</param>
        /// <param name="fontSize">Size of font that will be use when druaw a string</param>
        public double MeasureString(string str, float fontSize)
        {
            // Measurement prefers the text context, then the font program, and returns 0 when the
            // font has neither.
            if (GetActiveDictionary() != null)
                return GetActiveDictionary().MeasureString(str, fontSize);
            if (GetFontProgram() != null)
            {
                double delta = 0;

                // For a composite program whose descendant has widths, each character's glyph
                // width is normalized to units per 1000 em, summed, and scaled by the size.
                // Example: with 1000 units per em, three glyphs of width 500 give delta 1500, and
                // at size 12 the result is 1500 × 12 / 1000 = 18 points. Characters with no glyph
                // add nothing.
                if (GetFontProgram() is CompositeFont)
                {
                    if (((CompositeFont)GetFontProgram()).GetDescendant().GetWidths() != null)
                    {
                        for (int i = 0; i < str.Length; i++)
                        {
                            var glyp = GetFontProgram().GetOwner().GetCharCode(str[i]);
                            if (glyp != null)
                            {
                                double hor_width = GetFontProgram().GetPadding().GetGlyphWidth(glyp);

                                // A width is replaced by one em only when it exceeds both 2048 and
                                // twice the units per em. Example: with 1000 units per em, a width
                                // of 3000 counts as 1000, while 1900 is kept.
                                if (hor_width > 2048 && hor_width > GetFontProgram().GetPadding().GetUnitsPerEm() * 2)
                                {
                                    hor_width = GetFontProgram().GetPadding().GetUnitsPerEm();
                                }
                                delta += hor_width / GetFontProgram().GetPadding().GetUnitsPerEm() * 1000;
                            }
                        }
                        return (delta * fontSize) / 1000;
                    }
                }

                // Non-composite programs, and composite ones without widths, use the program's own
                // measurement.
                return GetFontProgram().GetPadding().MeasureString(str, fontSize);
            }
            return 0;
        }


        /// <summary>
        /// True only when the license version of the document's parent equals the localized string;
        /// false without a document node.
        /// </summary>
        private bool IsLicenseOldVersion()
        {
            if (md_ == null)
            {
                return false;
            }
            if (md_.GetParent().GetLicenseInfo().Version.Equals(LocalizedStrings.GetString(-1500106594)))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns null when there is no text context. When the context cannot be serialized, it
        /// also returns null and adds a warning to results if results was given.
        /// </summary>
        internal FontDictionary ExportFont(ExportFieldsOptions options, FieldSerializationResult results)
        {
            if (GetActiveDictionary() == null)
            {
                return null;
            }

            if (!GetActiveDictionary().IsSerializable())
            {
                if (results != null)
                {
                    results.AddMessage(FieldSerializationStatus.Warning, LocalizedStrings.GetString(-1500386731));
                }
                return null;
            }

            return ExportFont(GetActiveDictionary().GetValue() as IObjectDictionary, options, results);
        }

        /// <summary>
        /// Copies up to four name entries and the encoding entry into a FontDictionary. An encoding
        /// given as a name becomes EncodingName; otherwise an encoding dictionary becomes
        /// EncodingDict. Any exception yields null instead of failing the whole export.
        /// </summary>
        private FontDictionary ExportFont(IObjectDictionary font, ExportFieldsOptions options, FieldSerializationResult results)
        {
            try
            {
                if (font == null)
                {
                    return null;
                }

                var fontXml = new FontDictionary();
                if (font.ContainsKey(LocalizedStrings.GetString(-1499676679)))
                    fontXml.FontType = DocumentNamer.GetNameValue(font, LocalizedStrings.GetString(-1499676679));

                if (font.ContainsKey(LocalizedStrings.GetString(-1499769950)))
                    fontXml.Subtype = DocumentNamer.GetNameValue(font, LocalizedStrings.GetString(-1499769950));

                if (font.ContainsKey(LocalizedStrings.GetString(-1499684697)))
                    fontXml.Name = DocumentNamer.GetNameValue(font, LocalizedStrings.GetString(-1499684697));

                if (font.ContainsKey(LocalizedStrings.GetString(-1499770085)))
                    fontXml.BaseFont = DocumentNamer.GetNameValue(font, LocalizedStrings.GetString(-1499770085));

                if (font.ContainsKey(LocalizedStrings.GetString(-1499538805)))
                {
                    var encoding = font[LocalizedStrings.GetString(-1499538805)];
                    if (encoding != null)
                    {
                        if (encoding.GetChildren2() != null)
                        {
                            fontXml.EncodingName = encoding.GetChildren2().GetValue();
                        }
                        else if (encoding != null && encoding.GetCollection() != null)
                        {
                            fontXml.EncodingDict = ExportEncoding(encoding.GetCollection(), options, results);
                        }
                    }
                }

                return fontXml;
            }
            catch (Exception)
            {
                return null; // skip unsupported fonts
            }
        }

        /// <summary>
        /// Converts an encoding dictionary into an EncodingDictionary: two name entries and a
        /// differences array. The Differences array has one item per source element, so positions
        /// are kept even for elements that yield neither a name nor a number.
        /// </summary>
        private EncodingDictionary ExportEncoding(IObjectDictionary encodingDict, ExportFieldsOptions options, FieldSerializationResult results)
        {
            if (encodingDict == null)
            {
                return null;
            }

            var result = new EncodingDictionary();

            if (encodingDict.ContainsKey(LocalizedStrings.GetString(-1499676679)))
                result.EncodingType = DocumentNamer.GetNameValue(encodingDict, LocalizedStrings.GetString(-1499676679));

            if (encodingDict.ContainsKey(LocalizedStrings.GetString(-1500147588)))
                result.BaseEncoding = DocumentNamer.GetNameValue(encodingDict, LocalizedStrings.GetString(-1500147588));

            if (encodingDict.ContainsKey(LocalizedStrings.GetString(-1499767587)))
            {
                var diff = encodingDict[LocalizedStrings.GetString(-1499767587)];
                if (diff != null && diff.GetRange() != null)
                {
                    var diffArray = diff.GetRange();
                    result.Differences = new EncodingDifference[diffArray.GetCount()];
                    for (int i = 0; i < diffArray.GetCount(); i++)
                    {
                        var item = new EncodingDifference();
                        var obj = diffArray[i];
                        // An element can fill NameValue, NumberValue, both or neither, depending
                        // on the two checks.
                        if (obj.IsLocked())
                        {
                            var name = obj.GetChildren2();
                            if (name != null)
                                item.NameValue = name.GetValue();
                        }
                        if (obj.IsRequired())
                        {
                            var num = obj.GetIntegerValue();
                            if (num != null)
                                item.NumberValue = num.ToInt32();
                        }
                        result.Differences[i] = item;
                    }
                }
            }

            return result;
        }

        #region Restore

        /// <summary>
        /// Rebuilds a font dictionary inside a new indirect object that takes the document's next
        /// object number and generation 0, and returns that wrapper rather than the bare
        /// dictionary. Only entries whose values are non-null are written. Any exception yields
        /// null.
        /// </summary>
        internal static IDrawingContext CreatePdfFont(IDocumentNode md, FontDictionary font, FieldValueMap pdfTagger, FieldSerializationResult results)
        {
            try
            {
                var fontObj = PdfObjectFactory.CreateDictionary(md, null);

                var pdfDict = PdfObjectFactory.CreateIndirectObject(md, md.GetParent().GetNextObjectNumber(), 0, (IDocumentNode2)fontObj);

                if (font.BaseFont != null)
                {
                    INamedValue baseFontValue = PdfObjectFactory.CreateName(font.BaseFont);
                    fontObj.Add(LocalizedStrings.GetString(-1499770085), (IDocumentNode2)baseFontValue);
                }

                if (font.Name != null)
                {
                    INamedValue nameValue = PdfObjectFactory.CreateName(font.Name);
                    fontObj.Add(LocalizedStrings.GetString(-1499684697), (IDocumentNode2)nameValue);
                }

                if (font.Subtype != null)
                {
                    INamedValue subtypeValue = PdfObjectFactory.CreateName(font.Subtype);
                    fontObj.Add(LocalizedStrings.GetString(-1499769950), (IDocumentNode2)subtypeValue);
                }

                if (font.FontType != null)
                {
                    INamedValue typeValue = PdfObjectFactory.CreateName(font.FontType);
                    fontObj.Add(LocalizedStrings.GetString(-1499676679), (IDocumentNode2)typeValue);
                }

                // An encoding name takes precedence; the encoding dictionary is restored only when
                // there is no name.
                if (font.EncodingName != null)
                {
                    INamedValue encodingName = PdfObjectFactory.CreateName(font.EncodingName);
                    fontObj.Add(LocalizedStrings.GetString(-1499538805), (IDocumentNode2)encodingName);
                }
                else if (font.EncodingDict != null)
                {
                    RestoreEncoding(md, fontObj, font.EncodingDict, results);
                }

                return pdfDict;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Builds the encoding as its own indirect object with the next object number, then points
        /// the font's encoding entry at that reference. Null arguments leave the font unchanged.
        /// </summary>
        private static void RestoreEncoding(IDocumentNode md, IObjectDictionary fontObj, EncodingDictionary encoding, FieldSerializationResult results)
        {
            if (fontObj == null || encoding == null)
            {
                return;
            }

            var encodingDict = PdfObjectFactory.CreateDictionary(md, null);
            var encodingRef = PdfObjectFactory.CreateIndirectObject(md, md.GetParent().GetNextObjectNumber(), 0, (IDocumentNode2)encodingDict);

            if (encoding.EncodingType != null)
            {
                encodingDict.Set(LocalizedStrings.GetString(-1499676679), (IDocumentNode2)PdfObjectFactory.CreateName(encoding.EncodingType));
            }

            if (encoding.BaseEncoding != null)
            {
                encodingDict.Set(LocalizedStrings.GetString(-1500147588), (IDocumentNode2)PdfObjectFactory.CreateName(encoding.BaseEncoding));
            }

            // The Differences array is written only when it has items. Each item contributes its
            // name if present, otherwise its number; items with neither are left out, so the
            // rebuilt array can be shorter than the stored one.
            if (encoding.Differences != null && encoding.Differences.Length > 0)
            {
                var differencesArray = PdfObjectFactory.CreateArray(md);
                foreach (var diff in encoding.Differences)
                {
                    if (diff.NameValue != null)
                    {
                        differencesArray.Add((IDocumentNode2)PdfObjectFactory.CreateName(diff.NameValue));
                    }
                    else if (diff.NumberValue.HasValue)
                    {
                        differencesArray.Add((IDocumentNode2)PdfObjectFactory.CreateInteger(diff.NumberValue.Value));
                    }
                }
                encodingDict.Set(LocalizedStrings.GetString(-1499767587), (IDocumentNode2)differencesArray);
            }

            fontObj.Set(LocalizedStrings.GetString(-1499538805), (IDocumentNode2)encodingRef);
        }
        #endregion

        #region FontOptions class
        /// <summary>
        /// Object for configurable parameters of font
        /// </summary>
        private sealed class FontOptionsImpl : IFontOptions
        {
            /// <summary>
            /// Back-reference used to reach the text context when the notify flag changes.
            /// </summary>
            private readonly Font _font;
            public FontOptionsImpl(Font font)
            {
                _font = font;
            }

            private bool _notifyAboutFontEmbeddingError = true;
            /// <summary>
            /// Notify about font with embedding error
            /// </summary>
            public bool NotifyAboutFontEmbeddingError
            {
                get { return _notifyAboutFontEmbeddingError; }
                // Stores the flag and, when the font has a text context, passes it on; without a
                // context only the stored flag changes.
                set
                {
                    _notifyAboutFontEmbeddingError = value;
                    if (_font.GetFontDictionary() != null)
                    {
                        ((EmbeddableFontDictionary)_font.GetFontDictionary()).SetNotifyAboutEmbeddingError(value);
                    }
                }
            }
        }
        #endregion
    }
}
