/*
 * Wraps a font taken from a document, built either directly from a font object or from a font
 * program through Initialize, and exposes its name, embedding and subset flags, measuring and
 * saving. Until Initialize has finished, and whenever the font is not accessible, the embedding
 * properties only read and write local fields; otherwise they go through the program and refresh
 * the fields from what it reports. Any change to the embedding flags raises the handlers
 * registered through AddChangeHandler. The export and write methods turn the font's dictionary
 * into FontDictionaryData and back, with the encoding carried either as a name or as a nested
 * dictionary of base encoding and differences.
 */
using System;
using System.IO;
using System.Text;
using DraneZo.Engine.IO.ConvertStrategies.ConvertHelpers;

namespace DraneZo.Text
{
    /// <summary>
    /// Font class
    /// </summary>
    public sealed class Font
    {
        private string fontName;
        private bool isEmbedded;
        private bool isSubset;
        private bool isAccessible;
        /// <summary>
        /// Set to true only as the last step of Initialize; while false, IsEmbedded and IsSubset
        /// act on the fields alone and never touch the program.
        /// </summary>
        private bool inited;
        /// <summary>
        /// When Initialize finds a subset, this ends up holding the program's label; otherwise it
        /// stays unset.
        /// </summary>
        private string fontSearchSubfontName;
        private IDataSource dataSource;
        /// <summary>
        /// Handlers run when the embedding flags change; the field is only replaced through
        /// compare-and-swap in AddChangeHandler and RemoveChangeHandler.
        /// </summary>
        private System.EventHandler closeEvent;
        /// <summary>
        /// Created on first access to FontOptions and then kept for the life of the instance.
        /// </summary>
        private ConfigurableFontOptions options;
        private IPdfPage program;
        private IDocumentContext3 fontObject;

        /// <summary>
        /// Builds a font from a font object alone, with no program, so inited stays false. For any
        /// object other than a StandardFontObject, setting IsEmbedded and IsSubset here only sets
        /// the fields, and since no handler can be registered yet, no event reaches anyone.
        /// </summary>
        internal Font(IDocumentContext3 fontObject)
        {
            SetFontObject(fontObject);
            fontName = GetFontObject().GetSubject();
            isAccessible = true;
            if (!(fontObject is StandardFontObject))
            {
                IsEmbedded = true;
                IsSubset = true;
            }
        }

        /// <summary>
        /// Delegates to Initialize, which reads every flag and the name from the program.
        /// </summary>
        internal Font(IDataSource dataSource, IPdfPage program)
        {
            Initialize(dataSource, program);
        }
        #region Internal API
        /// <summary>
        /// Adds a handler which is invoked when the embedding settings of the font change.
        /// </summary>
        /// <param name="eventHandler">Handler</param>
        internal void AddChangeHandler(System.EventHandler eventHandler)
        {
            // Lock-free add: the current delegate is combined with the new handler and stored only
            // if closeEvent still holds the value that was read. If another thread changed it
            // meanwhile, CompareExchange returns that newer value and the loop retries with it.
            System.EventHandler oldHandler = closeEvent;
            System.EventHandler assumed;
            do
            {
                assumed = oldHandler;
                System.EventHandler newHandler = (System.EventHandler)System.Delegate.Combine(assumed, eventHandler);
                oldHandler = System.Threading.Interlocked.CompareExchange(ref closeEvent, newHandler, assumed);
            } while (oldHandler != assumed);
        }

        /// <summary>
        /// Removes a handler which is invoked when the embedding settings of the font change.
        /// </summary>
        /// <param name="eventHandler">Handler</param>
        internal void RemoveChangeHandler(System.EventHandler eventHandler)
        {
            // Same compare-and-swap loop as AddChangeHandler, using Delegate.Remove; removing a
            // handler that is not in the list leaves the delegate unchanged, so the exchange
            // succeeds on the first pass.
            System.EventHandler oldHandler = closeEvent;
            System.EventHandler assumed;
            do
            {
                assumed = oldHandler;
                System.EventHandler newHandler = (System.EventHandler)System.Delegate.Remove(assumed, eventHandler);
                oldHandler = System.Threading.Interlocked.CompareExchange(ref closeEvent, newHandler, assumed);
            } while (oldHandler != assumed);
        }

        internal IPdfPage GetProgram()
        {
            return program;
        }

        internal void SetProgram(IPdfPage program)
        {
            this.program = program;
        }

        internal IDocumentContext3 GetFontObject()
        {
            return fontObject;
        }

        internal void SetFontObject(IDocumentContext3 fontObject)
        {
            this.fontObject = fontObject;
        }
        #endregion

        #region Public properties
        /// <summary>
        /// Gets name of font
        /// </summary>
        public string FontName
        {
            get { return fontName; }
        }

        /// <summary>
        /// Gets decoded name of font.
        /// If original name is composite, this property contains first part of full name
        /// </summary>
        public string DecodedFontName
        {
            // Returns the stored name when there is no program or crop box, or when
            // FontNameValidator accepts it. Only otherwise is the crop box's child text run
            // through FontNameDecoder and formatted by the program.
            get
            {
                IPdfPage font = ResolveProgram();
                if (font == null || font.GetCropBox() == null)
                    return fontName;

                if (FontNameValidator.IsValidName(fontName))
                    return fontName;

                FontNameDecoder decoder = new FontNameDecoder((IDataSource)font, font.GetCropBox().GetChildren().GetText(), false);
                return font.FormatValue((ITextRun)decoder);
            }
        }

        /// <summary>
        /// Gets font name simmilar to DecodedFontName. Gets name without style.
        /// </summary>
        public string BaseFont
        {
            get
            {
                // Gives an empty string rather than null when no program or crop box is available;
                // otherwise the crop box's child text is returned undecoded.
                IPdfPage font = ResolveProgram();
                if (font == null || font.GetCropBox() == null)
                    return string.Empty;
                return font.GetCropBox().GetChildren().GetText();
            }
        }

        /// <summary>
        /// Returns the last font embedding error, which is checked when NotifyAboutFontEmbeddingError is set.
        /// </summary>
        /// <returns>String, which describes error or returns empty string if no error</returns>
        public string GetLastFontEmbeddingError()
        {
            // The program must be a BindingTarget, since the cast goes through object. Without a
            // program the result is the empty string.
            if (GetProgram() != null)
            {
                return ((BindingTarget)(object)GetProgram()).GetFontEmbeddingError();
            }

            return string.Empty;
        }

        /// <summary>
        /// Gets or sets a value whether to embed font or not.
        /// </summary>
        public bool IsEmbedded
        {
            get { return isEmbedded; }
            set
            {
                // Turning embedding off first clears IsSubset, because the IsSubset setter sets
                // IsEmbedded back to true whenever a subset remains.
                if (!value)
                    IsSubset = false;

                // After Initialize and while accessible, the request goes to the program and the
                // field takes whatever the program then reports, which may differ from value.
                // Before that, the field simply takes value.
                if (inited && isAccessible)
                {
                    GetProgram().SetDirty(value);
                    isEmbedded = GetProgram().IsFontEmbedded();
                }
                else
                {
                    isEmbedded = value;
                }

                // The handlers are copied to a local first, so a concurrent RemoveChangeHandler
                // cannot clear the field between the null check and the call. The event fires on
                // every set, even when the value does not change.
                EventHandler handler = closeEvent;
                if (handler != null)
                {
                    handler(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Gets or sets a value whether to embed font subset or not
        /// </summary>
        public bool IsSubset
        {
            get
            {
                // Once the font is initialized and accessible, the program is the only source of
                // the subset flag and the field is ignored.
                if (inited && isAccessible)
                {
                    return GetProgram().IsEmbedded();
                }

                return isSubset;
            }

            set
            {
                // On an initialized, accessible font, true calls Reset and false calls Flush on
                // the program; both flags are then reread from the program and the handlers run.
                // Otherwise only the field is stored and no event is raised at this point.
                if (inited && isAccessible)
                {
                    if (value)
                        GetProgram().Reset();
                    else
                        GetProgram().Flush();

                    isSubset = GetProgram().IsEmbedded();
                    isEmbedded = GetProgram().IsFontEmbedded();
                    EventHandler handler = closeEvent;
                    if (handler != null)
                    {
                        handler(this, EventArgs.Empty);
                    }
                }
                else
                {
                    isSubset = value;
                }

                // A subset implies embedding. The flag is read back through the getter, which asks
                // the program when initialized, and if it is true IsEmbedded is set, raising the
                // handlers again. Example: on an uninitialized font, IsSubset = true stores the
                // field, the getter returns true, and IsEmbedded becomes true.
                if (IsSubset)
                    IsEmbedded = true;
            }
        }

        /// <summary>
        /// The font is accessible if it is used in Text container or on some page and the font instance is not Disposed.
        /// </summary>
        public bool IsAccessible
        {
            get { return isAccessible; }
        }

        /// <summary>
        /// Gets font specific options
        /// </summary>
        public IFontOptions FontOptions
        {
            get
            {
                return GetFontOptions();
            }
        }
        #endregion

        #region Internal methods
        /// <summary>
        /// Returns the program unchanged; it is null for fonts built from a font object alone.
        /// </summary>
        internal IPdfPage ResolveProgram()
        {
            return GetProgram();
        }

        /// <summary>
        /// Prefers the font object set directly and falls back to the program's font object;
        /// returns null when neither is available.
        /// </summary>
        internal IDocumentContext3 ResolveFontObject()
        {
            if (GetFontObject() != null)
            {
                return GetFontObject();
            }
            if (GetProgram() != null && GetProgram().GetFontObject() != null)
                return GetProgram().GetFontObject();
            return null;
        }

        internal string GetBaseFontName()
        {
            // Uses the program's description when a program exists; otherwise falls back to
            // FontName.
            if (GetProgram() == null)
                return FontName;
            return GetProgram().GetDescription();
        }

        /// <summary>
        /// Init the newly-generated font instance from the specified font program.
        /// </summary>
        /// <param name="dataSource">
        /// Source the font belongs to.
        /// </param>
        /// <param name="program">
        /// Font program which contains information on the font's settings.
        /// </param>
        internal void Initialize(IDataSource dataSource, IPdfPage program)
        {
            // All flags are cleared first and inited is set only at the very end, so a repeated
            // call starts clean and the embedding properties work on the fields during setup.
            isEmbedded = false;
            isAccessible = false;
            inited = false;
            isSubset = false;

            this.dataSource = dataSource;
            SetProgram(program);

            // The embedding flag is read from the program only when it has an embedded entry;
            // otherwise it stays false.
            if (program.GetEmbeddedEntry() != null)
            {
                isEmbedded = program.IsFontEmbedded();
            }
            fontName = program.GetTitle();

            // A missing or empty title falls back to the default font's subject, or to the default
            // style's subject when IsLocked3 is true and a default style exists. With no default
            // font, the name stays null or empty.
            if (fontName == null || fontName == string.Empty)
            {
                if (program.GetDefaultFont() != null)
                {
                    if (program.IsLocked3() && program.GetDefaultStyle() != null)
                    {
                        fontName = program.GetDefaultStyle().GetSubject();
                    }
                    else
                    {
                        fontName = program.GetDefaultFont().GetSubject();
                    }
                }
            }

            isSubset = program.IsEmbedded();
            // For a subset, TryParseNameWithSubset splits the name and fontName takes the parsed
            // result; the subfont name it produces is then replaced by the program's label.
            if (isSubset)
            {
                FontNameParser.TryParseNameWithSubset(fontName, out fontName, out fontSearchSubfontName);
                fontSearchSubfontName = program.GetLabel();
            }
            // Accessibility comes from the program, so a program that is not enabled leaves the
            // embedding setters working on the fields even after initialization.
            isAccessible = program.IsEnabled();

            // Reading FontOptions here creates the options when none exist yet, and their flag
            // defaults to true, so FindFont is called unless the flag was turned off earlier.
            if (FontOptions.NotifyAboutFontEmbeddingError)
            {
                ((BindingTarget)(object)program).FindFont(this);
            }

            inited = true;
        }

        /// <summary>
        /// Generates copy of instance
        /// </summary>
        /// <returns>copy of instance</returns>
        internal Font Clone()
        {
            // MemberwiseClone makes a shallow copy. The clone shares the program, the font object
            // and the data source, starts with the same change handlers, and shares the options
            // object, whose owner remains this instance.
            Font newFont = (Font)MemberwiseClone();
            return newFont;
        } 
        #endregion

        #region IFontOptions implementation
        private ConfigurableFontOptions GetFontOptions()
        {
            if (options == null)
                options = new ConfigurableFontOptions(this);
            return options;
        }
        #endregion

        /// <summary>
        /// Saves font file(which was used to embed font) to stream
        /// </summary>
        /// <param name="stream">Stream to save file in. Shoud be opened for write and set at proper position.</param>
        public void Save(Stream stream)
        {
            // Takes the first entry of the resolved font object's font bytes, turns it into a byte
            // array and writes all of it at the stream's current position. A font object must be
            // resolvable through ResolveFontObject.
            byte[] buf = DictionaryValueReader.GetTableData(ResolveFontObject().GetPageItem().GetFontBytes()[0]);
            stream.Write(buf, 0, buf.Length);
        }

        ///<summary>
        /// Produce a width of a text segment without constraint.
        /// </summary>
        /// <param name="str">Text segment</param>
        /// <param name="fontSize">The size of font</param>
        /// <returns>The width of the text segment</returns>
        public double MeasureString(string str, float fontSize)
        {
            // The program's measurement is preferred; the font object's color space is used only
            // when there is no program, and 0 is returned when neither exists.
            if (ResolveProgram() != null)
            {
                return ResolveProgram().ReadValue(str, fontSize);
            }
            else
                if (ResolveFontObject() != null)
            {
                return ResolveFontObject().GetColorSpace().ReadValue(str, fontSize);
            }

            return 0;
        }

        internal FontDictionaryData ExportFont(ExportFieldsOptions optionsExportFields,
                                               FieldSerializationResult fieldSerializationResult)
        {
            // Returns null when there is no program. A program for which IsVisible3 is false also
            // yields null and records a warning when a result collector is given.
            if (ResolveProgram() == null)
                return null;

            if (!ResolveProgram().IsVisible3())
            {
                if (fieldSerializationResult != null)
                    fieldSerializationResult.Add(FieldSerializationStatus.Warning, "FontStruct == null");

                return null;
            }

            // The font dictionary is passed through an as cast, so a dictionary of any other type
            // arrives as null and the private overload returns null.
            return ExportFont(ResolveProgram().GetFontDictionary() as IPdfDictionary2, optionsExportFields,
                              fieldSerializationResult);
        }

        private FontDictionaryData ExportFont(IPdfDictionary2 dict,
                                              ExportFieldsOptions optionsExportFields,
                                              FieldSerializationResult fieldSerializationResult)
        {
            try
            {
                if (dict == null)
                    return null;

                // Each entry is copied only if its key is present, so an absent entry leaves the
                // matching FontDictionaryData field null, and WriteFontDictionary later skips it.
                FontDictionaryData fontSetting = new FontDictionaryData();

                if (dict.ContainsKey(StringTable2.GetString(734849680)))
                    fontSetting.FontType = DictionaryValueReader.GetName(dict, StringTable2.GetString(734849680));

                if (dict.ContainsKey(StringTable2.GetString(734735728)))
                    fontSetting.Subtype = DictionaryValueReader.GetName(dict, StringTable2.GetString(734735728));

                if (dict.ContainsKey(StringTable2.GetString(734852430)))
                    fontSetting.Name = DictionaryValueReader.GetName(dict, StringTable2.GetString(734852430));

                if (dict.ContainsKey(StringTable2.GetString(734735673)))
                    fontSetting.BaseFont = DictionaryValueReader.GetName(dict, StringTable2.GetString(734735673));

                if (dict.ContainsKey(StringTable2.GetString(734956975)))
                {
                    // The encoding is taken as a name when the node has child text; otherwise, if
                    // it has content, that content is read as a dictionary by GetEncodingSetting.
                    // At most one of EncodingName and EncodingDict is filled.
                    IDocumentNode encoding = dict[StringTable2.GetString(734956975)];

                    if (encoding != null && encoding.GetChildren() != null)
                    {
                        fontSetting.EncodingName = encoding.GetChildren().GetDisplayText();
                    }
                    else
                    {
                        if (encoding != null && encoding.GetContent() != null)
                        {
                            fontSetting.EncodingDict = this.GetEncodingSetting(encoding.GetContent(),
                                                                               optionsExportFields,
                                                                               fieldSerializationResult);
                        }
                    }
                }

                return fontSetting;
            }
            catch
            {
                // Any exception while reading discards the partly filled result and returns null.
                return null;
            }
        }

        private EncodingDictionaryData GetEncodingSetting(IPdfDictionary2 dict,
                                                          ExportFieldsOptions optionsExportFields,
                                                          FieldSerializationResult fieldSerializationResult)
        {
            if (dict == null)
                return null;

            // Mirrors the font-level copy: the type and the base encoding are taken only when
            // their keys exist.
            EncodingDictionaryData encodingSetting = new EncodingDictionaryData();

            if (dict.ContainsKey(StringTable2.GetString(734849680)))
                encodingSetting.EncodingType = DictionaryValueReader.GetName(dict, StringTable2.GetString(734849680));

            if (dict.ContainsKey(StringTable2.GetString(734395975)))
                encodingSetting.BaseEncoding = DictionaryValueReader.GetName(dict, StringTable2.GetString(734395975));

            if (dict.ContainsKey(StringTable2.GetString(734735361)))
            {
                IDocumentNode differences = dict[StringTable2.GetString(734735361)];

                if (differences != null)
                {
                    if (differences.GetOwner() != null)
                    {
                        IElementList arr = differences.GetOwner();

                        // The differences are copied element by element into an array of the same
                        // length. A name element fills NameValue, an element for which IsDefault
                        // is true reads its items as an int into NumberValue, and an element that
                        // is neither leaves an entry with both values unset.
                        encodingSetting.Differences = new DifferenceEntry[arr.GetCount()];

                        for (int i = 0; i < arr.GetCount(); i++)
                        {
                            DifferenceEntry diff = new DifferenceEntry();

                            IDocumentNode val = arr[i];

                            if (val.IsName())
                            {
                                ITextNode nameValue = val.GetChildren();
                                if (nameValue != null)
                                {
                                    diff.NameValue = nameValue.GetDisplayText();
                                }
                            }

                            if (val.IsDefault())
                            {
                                AnnotationList numberValue = val.GetItems();
                                if (numberValue != null)
                                {
                                    diff.NumberValue = numberValue.AsInt();
                                }
                            }

                            encodingSetting.Differences[i] = diff;
                        }
                    }
                }
            }

            return encodingSetting;
        }

        internal static IElementNode2 WriteFontDictionary(IDataSource doc,
                                                          FontDictionaryData fontSetting,
                                                          FieldImportOptions importOptions,
                                                          FieldSerializationResult fieldSerializationResult)
        {
            IElementNode2 fontObj;
            try
            {
                IPdfDictionary2 dictFont = ObjectFactory.CreateDictionary(doc);

                // The dictionary is wrapped in an indirect object numbered with the document's
                // next object number and generation 0 before any entry is added; the entries are
                // then added to dictFont.
                IElementNode2 fontRef = ObjectFactory.CreateIndirectObject(doc,
                                                                           doc.GetCollection().GetNextObjectNumber(),
                                                                           0,
                                                                           (IDocumentNode)dictFont);
                // Only non-null settings are written, so keys that were absent when exported stay
                // absent.
                if (fontSetting.BaseFont != null)
                {
                    ITextNode nameObj = ObjectFactory.CreateName(fontSetting.BaseFont);
                    dictFont.Add(StringTable2.GetString(734735673), (IDocumentNode)nameObj);
                }

                if (fontSetting.Name != null)
                {
                    ITextNode nameObj = ObjectFactory.CreateName(fontSetting.Name);
                    dictFont.Add(StringTable2.GetString(734852430), (IDocumentNode)nameObj);
                }

                if (fontSetting.Subtype != null)
                {
                    ITextNode nameObj = ObjectFactory.CreateName(fontSetting.Subtype);
                    dictFont.Add(StringTable2.GetString(734735728), (IDocumentNode)nameObj);
                }

                if (fontSetting.FontType != null)
                {
                    ITextNode nameObj = ObjectFactory.CreateName(fontSetting.FontType);
                    dictFont.Add(StringTable2.GetString(734849680), (IDocumentNode)nameObj);
                }

                // An encoding name takes precedence: the encoding dictionary is written only when
                // EncodingName is null.
                if (fontSetting.EncodingName != null)
                {
                    ITextNode nameObj = ObjectFactory.CreateName(fontSetting.EncodingName);
                    dictFont.Add(StringTable2.GetString(734956975), (IDocumentNode)nameObj);
                }
                else
                    if (fontSetting.EncodingDict != null)
                    {
                        WriteEncodingDictionary(doc,
                                                dictFont,
                                                fontSetting.EncodingDict,
                                                fieldSerializationResult);
                    }

                fontObj = fontRef;
            }
            catch
            {
                // Any failure while building returns null instead of the reference.
                fontObj = null;
            }

            return fontObj;
        }

        private static void WriteEncodingDictionary(IDataSource doc,
                                                    IPdfDictionary2 fontDict,
                                                    EncodingDictionaryData encodingSetting,
                                                    FieldSerializationResult fieldSerializationResult)
        {
            // Nothing is written when either the font dictionary or the settings are missing.
            if ((fontDict == null) || (encodingSetting == null))
                return;

            // The encoding dictionary gets its own indirect object, and the font dictionary later
            // points to that reference instead of holding the dictionary inline.
            IPdfDictionary2 encodingDict = ObjectFactory.CreateDictionary(doc);
            IElementNode2 encodingRef = ObjectFactory.CreateIndirectObject(doc,
                                                                           doc.GetCollection().GetNextObjectNumber(),
                                                                           0,
                                                                           (IDocumentNode)encodingDict);

            if (encodingSetting.EncodingType != null)
                encodingDict.Set(StringTable2.GetString(734849680),
                                 (IDocumentNode)ObjectFactory.CreateName(encodingSetting.EncodingType));

            if (encodingSetting.BaseEncoding != null)
                encodingDict.Set(StringTable2.GetString(734395975),
                                 (IDocumentNode)ObjectFactory.CreateName(encodingSetting.BaseEncoding));

            // A null or empty Differences array writes no differences entry. Each entry adds its
            // name if set, else its number if present, else nothing, so the written array can be
            // shorter than the source. Example: entries {number 32}, {name}, {neither} give two
            // elements.
            if ((encodingSetting.Differences != null) && (encodingSetting.Differences.Length > 0))
            {
                IElementList itemDifferences = ObjectFactory.CreateArray(doc);

                foreach (DifferenceEntry diff in encodingSetting.Differences)
                {
                    if (diff.NameValue != null)
                    {
                        itemDifferences.Add((IDocumentNode)ObjectFactory.CreateName(diff.NameValue));
                    }
                    else
                        if (diff.NumberValue.HasValue)
                    {
                        itemDifferences.Add((IDocumentNode)ObjectFactory.CreateNumber(diff.NumberValue.Value));
                    }
                }

                encodingDict.Set(StringTable2.GetString(734735361), (IDocumentNode)itemDifferences);
            }

            // Links the encoding to the font dictionary through the indirect reference created
            // above, after the encoding dictionary has been filled.
            fontDict.Set(StringTable2.GetString(734956975), (IDocumentNode)encodingRef);
        }

        /// <summary>
        /// Font specific options.
        /// </summary>
        private sealed class ConfigurableFontOptions : IFontOptions
        {
            /// <summary>
            /// The owner is kept so that a change to the option can be forwarded to its program.
            /// </summary>
            private readonly Font owner;
            /// <summary>
            /// Defaults to true, which makes Initialize register the font through FindFont.
            /// </summary>
            private bool notifyAboutFontEmbeddingError = true;

            public ConfigurableFontOptions(Font owner)
            {
                this.owner = owner;
            }

            public bool NotifyAboutFontEmbeddingError
            {
                get
                {
                    return notifyAboutFontEmbeddingError;
                }

                set
                {
                    // The value is always stored, but it reaches the program only if the owner has
                    // one at that moment; a program set later does not receive it from here.
                    notifyAboutFontEmbeddingError = value;
                    if (owner.GetProgram() != null)
                    {
                        ((BindingTarget)(object)owner.GetProgram()).SetNotifyAboutFontEmbeddingError(value);
                    }
                }
            }
        }
    }
}
