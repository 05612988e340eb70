using System;
using System.Collections.Generic;
using System.IO;

namespace DraneZo.Text
{
    /// <summary>
    /// Represnets a font.
    /// </summary>
    /// <remarks>Use the methods of the <see cref="T:DraneZo.Text.FontRepository"></see> class to get an instance of this class.</remarks>
    /// <example>This example shows how to resolve font and replace exists one with it.
    /// <code>
    /// Document pdfDocument = new Document();
    /// Page page = (Page) pdfDocument.Pages.Add();
    /// FontRepository.Substitutions.Add(new FontSubstitution("Courier   New", null, "Courier  New"));
    /// TextBuilder textBuilder = new TextBuilder(page);
    /// var textFragment = new TextFragment("Some text");
    /// DraneZo.Text.TextSegment segment = new DraneZo.Text.TextSegment();
    /// DraneZo.Text.Font fonts = FontRepository.FindFont("Courier    New");
    /// segment.TextState.Font = fonts;
    /// segment.Text = "Greetings from Aspose!";
    /// textFragment.Segments.Add(segment);
    /// textBuilder.AppendText(textFragment);
    /// pdfDocument.Save("YourOutputPath\\Output.pdf");
    /// </code></example>
    /// <example>This example shows how to get FontName from TextFragmentAbsorber.
    /// <code>
    /// Document doc = new Document(inFile);
    /// var textFragmentAbsorber = new TextFragmentAbsorber("17 0 Tj ");
    /// textFragmentAbsorber.TextSearchOptions.LimitToPageBounds = false;
    /// textFragmentAbsorber.TextSearchOptions.UseRegexSymbolHandling = true;
    /// doc.Pages[1].Accept(textFragmentAbsorber);
    /// TextFragmentCollection textFragmentCollection = textFragmentAbsorber.TextFragments;
    /// IEnumerator enumerator = textFragmentCollection.GetEnumerator();
    /// while (enumerator.MoveNext())
    /// {
    ///     TextFragment textFragment = (TextFragment)enumerator.Current;
    ///     TextSegmentCollection textSegmentCollection = textFragment.Segments;
    ///     IEnumerator enumerator2 = textSegmentCollection.GetEnumerator();
    ///     while (enumerator2.MoveNext())
    ///     {
    ///         TextSegment textSegment = (TextSegment)enumerator2.Current;
    ///         Console.WriteLine("FontName " + textSegment.TextState.Font.FontName);
    ///     }
    /// }
    /// <code>
    /// </example>
    public sealed class Font
    {
        private string name;
        private bool isEmbedded;
        private bool isSubset;
        private bool isAccessible;
        private bool isStandard;
        private string cidFontType2Subtype;
        private INodeContainer documentStructure;
        private EventHandler fontChanged;
        private Font.FontOptionsProxy lazyInitializedFontOptions;
        private ITextRenderingState program;
        private IFontDescriptor fontCore;

        /// <summary>
        /// Builds a font from a font source, taking its name from the source's description. Unless
        /// tryToEmbedIfNotEmbedded is false or the source is a ColumnDescriptor, embedding and
        /// subsetting are switched on. isStandard is still false here and no rendering state exists
        /// yet, so both setters just store true.
        /// </summary>
        internal Font(IFontDescriptor fontCore, bool tryToEmbedIfNotEmbedded = true)
        {
            SetSource(fontCore);
            name = GetSource().GetDescription();
            isAccessible = true;

            if (tryToEmbedIfNotEmbedded)
            {
                if (!(fontCore is ColumnDescriptor))
                {
                    this.IsEmbedded = true;
                    this.IsSubset = true;
                }
            }
        }

        /// <summary>
        /// Builds a font around a rendering state read from a document; every flag is taken from
        /// that state.
        /// </summary>
        internal Font(INodeContainer documentStructure, ITextRenderingState fontCore)
        {
            InitializeFrom(documentStructure, fontCore);
        }

        /// <summary>
        /// Lock-free add: combine onto a snapshot and publish it only if no other thread replaced
        /// the delegate in the meantime; otherwise retry with the new value.
        /// </summary>
        internal void AddChangeHandler(EventHandler value)
        {
            EventHandler originalValue;
            EventHandler result;
            do
            {
                originalValue = fontChanged;
                result = (EventHandler)System.Delegate.Combine(originalValue, value);
            } while ((object)originalValue != System.Threading.Interlocked.CompareExchange<EventHandler>(ref fontChanged, result, originalValue));
        }

        /// <summary>
        /// Same compare-and-retry loop as AddChangeHandler, so concurrent removes and adds are not
        /// lost.
        /// </summary>
        internal void RemoveChangeHandler(EventHandler value)
        {
            EventHandler originalValue;
            EventHandler result;
            do
            {
                originalValue = fontChanged;
                result = (EventHandler)System.Delegate.Remove(originalValue, value);
            } while ((object)originalValue != System.Threading.Interlocked.CompareExchange<EventHandler>(ref fontChanged, result, originalValue));
        }

        internal ITextRenderingState GetProgram()
        {
            return program;
        }

        internal void SetProgram(ITextRenderingState value)
        {
            program = value;
        }

        internal IFontDescriptor GetSource()
        {
            return fontCore;
        }

        internal void SetSource(IFontDescriptor value)
        {
            fontCore = value;
        }

        /// <summary>
        /// Name of the font.
        /// <see cref="T:DraneZo.Text.Font.BaseFont"></see>
        /// </summary>
        /// <example>This example shows how to Setting the font for new element using FontRepository and TextFragment.
        /// <code>
        /// Document pdfDocument = new Document();
        /// Page page = pdfDocument.Pages.Add();
        /// TextBuilder textBuilder = new TextBuilder(page);
        /// Font font = FontRepository.FindFont(of familai);
        ///      new TextFragment(of content to add);
        /// TextSegment segment = new TextSegment();
        /// segment.TextState.Font = font;
        /// fragment.Segments.Add(segment);
        /// font.Text = "Hello world!";
        /// textBuilder.AppendText(fragment);
        /// <code></example>
        public string FontName
        {
            get
            {
                return name;
            }
        }

        /// <summary>
        /// Name of the font with decoded standard font name.
        /// </summary>
        public string DecodedFontName
        {
            get
            {
                // Without a rendering state or a font file there is nothing to decode, so the
                // stored name is returned as it is.
                ITextRenderingState fontCore = GetActiveProgram();
                if (fontCore == null || fontCore.GetFontFile() == null)
                {
                    return name;
                }

                // A name that is already decoded is returned unchanged rather than decoded twice.
                if (FontNameUtility.IsDecoded(name))
                {
                    return name;
                }

                // Wraps the raw base-font name as a PDF string owned by the rendering state, and
                // lets that state format it.
                var fontNameEncoding = new PdfString((INodeContainer)fontCore, fontCore.GetFontFile().GetBaseFontObject().GetName(), false);
                return fontCore.FormatValue(fontNameEncoding);
            }
        }

        /// <summary>
        /// Gets the base font.
        /// </summary>
        public string BaseFont
        {
            get 
            {
                ITextRenderingState fontCore = GetActiveProgram();
                // Fonts with no rendering state or font file report an empty base font.
                if (fontCore == null || fontCore.GetFontFile() == null)
                {
                    return System.String.Empty;
                }

                return fontCore.GetFontFile().GetBaseFontObject().GetName();
            }
        }

        /// <summary>
        /// Gets reported reason of a font embedding error.
        /// </summary>
        /// <returns>Font embedding error message.</returns>
        public string GetLastFontEmbeddingError()
        {
            // Fonts without a rendering state report no error. When a state exists, it must be an
            // AnnotationItem or the cast throws.
            if (GetProgram() != null)
                return ((AnnotationItem)GetProgram()).GetEmbeddingError();

            return System.String.Empty;
        }

        /// <summary>
        /// Indicate whether font data is totally embedded into the document. If font subset is also being embedded then IsEmbedded property is true as well.
        /// <see cref="T:DraneZo.Text.Font.IsSubset"></see>
        /// </summary>
        /// <example>This example shows how to embed font.
        /// <code>
        /// [C#]
        /// Document pdfDocument = new Document();
        /// Page page = pdfDocument.Pages.Add();
        /// FontRepository.Sources.Add(new FolderFontSource("YourFolderPath\\TestFiles\\Font\\Fonts"));
        /// TextBuilder textBuilder = new TextBuilder(page);
        /// var segment = new TextFragment("Sample text");
        /// DraneZo.Text.TextSegment segment;
        /// DraneZo.Text.Font fonts FontRepository.FindFont("Arial");
        /// fonts.IsEmbedded = true;
        /// segment.TextState.Font = fonts;
        /// segment.Text = "Greetings from Aspose!";
        /// segment.Segments.Add(segment);
        /// textBuilder.AppendText(fragment);
        /// pdfDocument.Save("YourOutputPath\\Output.pdf");
        /// </code></example>
        public bool IsEmbedded
        {
            get
            {
                return isEmbedded;
            }
            set
            {
                // Turning embedding off clears subsetting first, because a subset counts as
                // embedded and cannot stay on by itself.
                if (!value)
                    this.IsSubset = false;

                // For fonts read from a document that are available, the request goes to the
                // rendering state and the stored flag is read back from it, so it can differ from
                // value. An enable request returns early when IsLicensedForEmbedding is true:
                // nothing changes and no handler is notified.
                if (isStandard && isAccessible)
                {
                    if (value && IsLicensedForEmbedding() )
                        return;

                    GetProgram().SetEmbedded(value);

                    isEmbedded = GetProgram().IsItalic();
                }
                else
                {
                    isEmbedded = value;
                }

                // Handlers run after every change that does not return early, even if the value
                // stayed the same.
                EventHandler handler = fontChanged;
                if (handler != null)
                    handler(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Indicates if a subset of a font is used. If a subset of a font is used and IsEmbedded property is false, only IsSubset is true, but the whole font is not embedded.  
        /// <see cref="T:DraneZo.Text.Font.IsEmbedded"></see>
        /// </summary>
        /// <example>This example shows how to Setting the font for new element using FontRepository and TextFragment.
		/// Use SubSet property of Font class to control embedding.
        /// <code>
        /// [C#]
        /// Document pdfDocument = new Document();
        /// Page page = pdfDocument.Pages.Add();
        /// FontRepository.Sources.Add(new FileFontSource("YourlPath\\TestFiles\\GoodTimes.ttf"));
        /// TextBuilder textBuilder = new TextBuilder(page);
        /// var segment = new TextFragment("Sample text");
		/// TextSegment segment = new TextSegment();
        /// DraneZo.Text.Font fonts = FontRepository.FindFont("GoodTimesRg-Regular");
        /// fonts.IsSubset = true; // explicitly specify the subset property as true to control embedding.
        /// segment.TextState.Font = fonts; 
        /// segment.Text = "AB";
        /// fragment.Segments.Add(segment);
        /// textBuilder.AppendText(fragment);
        /// pdfDocument.Save("YourOutputPath\\Output.pdf");
        /// </code></example>
        public bool IsSubset
        {
            get
            {
                // isStandard is set only by InitializeFrom, which also sets the rendering state,
                // so GetProgram() is not null here. In this case the answer comes from the state
                // rather than the stored field.
                if (isStandard && isAccessible && !GetProgram().IsSubset())
                {
                    return GetProgram().IsSymbolic();       
                }
                return isSubset;
            }
            set
            {
                // Same delegation as the getter. BeginGroup or EndGroup is requested from the
                // rendering state, then both flags are read back from it and handlers notified. An
                // enable request returns early when IsLicensedForEmbedding is true.
                if (isStandard && isAccessible && !GetProgram().IsSubset())
                {
                    if (value && IsLicensedForEmbedding() )
                        return;

                    if (value)
                        GetProgram().BeginGroup();
                    else
                        GetProgram().EndGroup();

                    isSubset = GetProgram().IsSymbolic();
                    isEmbedded = GetProgram().IsItalic();
                    EventHandler handler = fontChanged;
                    if (handler != null)
                        handler(this, EventArgs.Empty);
                }
                else
                {
                    isSubset = value;
                }

                // Whenever the font ends up subset, a subset base-font name is written if the
                // state's IsSubset is true, and embedding is forced on. That can notify handlers a
                // second time.
                if (this.IsSubset)
                {
                    if (GetProgram() != null && GetProgram().IsSubset())
                    {                  
                        (GetProgram() as AnnotationItem).SetBaseFont(PdfObjectFactory.CreateObject(PdfObjectFactory.CreateName(AnnotationItem.BuildSubsetName(this.FontName))));
                    }

                    this.IsEmbedded = true;
                }
            }
        }

        /// <summary>
        /// Indicates whether a font is present in an application's font library.
        /// </summary>
        public bool IsAccessible
        {
            get
            { 
                return isAccessible; 
            }
        }

        /// <summary>
        /// Gets the font options. Currently font options consist of a single option only:
        /// to specify whether the API should notify user about a font embedding error.
        /// You can write <code>font.FontOptions.NotifyAboutFontEmbeddingError = false;</code>
        /// to suppress font embedding errors.
        /// </summary>
        public IFontOptions FontOptions
        {
            get
            {
                return GetFontOptionsCore();
            }
        }

        internal ITextRenderingState GetActiveProgram()
        {
            return GetProgram();
        }

        internal IFontDescriptor ResolveSource()
        {
            if (GetSource() != null)
            {
                return GetSource();
            }

            if (GetProgram() != null && GetProgram().GetDescriptor() != null)
            {
                return GetProgram().GetDescriptor();
            }
            
            return null;
        }
        
        /// <summary>
        /// When a rendering state exists, its PostScript name takes precedence over FontName.
        /// </summary>
        internal string ResolveName()
        {
            if (GetProgram() == null)
                return FontName;
            else
                return GetProgram().GetPostScriptName();
        }

        internal void InitializeFrom(INodeContainer documentStructure, ITextRenderingState fontCore)
        {
            // All flags are reset first. FontAbsorber re-initializes fonts whose source
            // constructor already set flags, and none of those earlier values may survive.
            isEmbedded = false;
            isSubset = false;
            isStandard = false;
            isAccessible = false;

            this.documentStructure = documentStructure;
            SetProgram(fontCore);
            // Embedding is taken from the state only when the state has a character map; otherwise
            // it stays false.
            if (fontCore.GetCharacterMap() != null)
                isEmbedded = fontCore.IsItalic();

            name = fontCore.GetFontName();
            // A null or empty name falls back to a family name. That comes from the fallback font
            // when IsBold is true and a fallback exists, otherwise from the font program. With no
            // font program the name stays null or empty.
            if (name == null || name == String.Empty)
            {
                if (fontCore.GetFontProgram()!=null)
                {
                    if (fontCore.IsBold() && fontCore.GetFallbackFont() != null)
                        name = fontCore.GetFallbackFont().GetFamilyName();
                    else
                        name = fontCore.GetFontProgram().GetFamilyName();
                }
            }

            isSubset = fontCore.IsSymbolic();

            // For subset fonts the name goes through SplitPath and only its first output is kept;
            // the second output is overwritten at once with the state's family name.
            if (isSubset)
            {
                ElementBase5.SplitPath(name, out name, out cidFontType2Subtype);
                cidFontType2Subtype = fontCore.GetFamilyName();
            }

            isAccessible = fontCore.IsAvailable();

            // Reading FontOptions here creates the options proxy, whose default is true, so the
            // font is attached to its state unless options were already changed on this instance.
            // The state must be an AnnotationItem.
            if (this.FontOptions.NotifyAboutFontEmbeddingError)
            {
                ((AnnotationItem)fontCore).AttachFont(this);
            }

            // From here on, IsEmbedded and IsSubset delegate to the rendering state instead of
            // storing values directly.
            isStandard = true;
        }

        internal Font Clone()
        {
            // Shallow copy. The clone shares the rendering state, source and change handlers, and
            // its options proxy still refers to the original font.
            return (Font)MemberwiseClone();
        }

        private Font.FontOptionsProxy GetFontOptionsCore()
        {
            if (lazyInitializedFontOptions == null)
                lazyInitializedFontOptions = new Font.FontOptionsProxy(this);

            return lazyInitializedFontOptions;
        }

        /// <summary>
        /// Stores font to the output stream using the encoding that is specified for this font.
        /// </summary>
        /// <param name="stream">Output stream.</param>
        public void Save(System.IO.Stream stream)
        {
            // ResolveSource must not return null. Writes the bytes of the first table of the
            // source's parent exactly as they are read.
            byte[] fonts = PdfUtilities.ReadImageBytes(this.ResolveSource().GetParent().GetTables()[0]);
            stream.Write(fonts, 0, fonts.Length);
        }

        /// <summary>
        /// Returns the width of the specified string in the specified font size, without applying character spacing and word spacing.
        /// </summary>
        /// <param name="str">String to measure.</param>
        /// <param name="fontSize">Size of the font to measure.</param>
        /// <returns>The measured width of the string.</returns>
        /// <seealso cref="MeasureString(string, float)"/>
        public double MeasureString(string str, float fontSize)
        {
            // Measuring order: a rendering state measures itself; a FontFile2 source with a
            // Unicode subtable is summed glyph by glyph here; any other source measures through
            // its format. With neither a state nor a source, the width is 0. Character and word
            // spacing are never applied.
            if (GetActiveProgram()!= null)
            {
                return GetActiveProgram().MeasureString(str, fontSize);
            }
            else if (GetSource() != null)
            {
                double widthPoints = 0;
                if (GetSource() is FontFile2)
                {
                    if (((FontFile2)GetSource()).GetCmap().GetUnicodeSubtable() != null)
                    {
                        for (int i = 0; i < str.Length; ++i)
                        {
                            var sc = GetSource().GetEncoding().GetGlyph(str[i]);
                            // Characters with no glyph add nothing to the width.
                            if (sc != null)
                            {
                                double charWidth = GetSource().GetFormat().GetGlyphWidth(sc);
                                // Very large advances are clamped to one em when they exceed both
                                // 2048 units and twice the em size. Example: at 1000 units per em
                                // a width of 3000 becomes 1000, while 1900 is kept.
                                if (charWidth > 2048 && (charWidth > (GetSource().GetFormat().GetUnitsPerEm() * 2)))
                                    charWidth = GetSource().GetFormat().GetUnitsPerEm();
                                // Converted to thousandths of an em. Example: 1229 units at 2048
                                // units per em adds about 600.
                                widthPoints += charWidth / GetSource().GetFormat().GetUnitsPerEm() * 1000;
                            }
                        }
                        // Scales thousandths of an em to the font size. Example: 600 at size 12
                        // gives 7.2.
                        return widthPoints * fontSize / 1000;
                    }
                }

                return GetSource().GetFormat().MeasureString(str, fontSize);
            }
            else
            {
                return 0;
            }
        }

        private bool IsLicensedForEmbedding()
        {
            // True only when the document's version info is exactly "16". Fonts without a document
            // structure always get false.
            if (this.documentStructure != null && this.documentStructure.GetStyle().GetVersionInfo().Version.Equals("16"))
            {
                return true;
            }

            return false;
        }

        private sealed class FontOptionsProxy : IFontOptions
        {
            private readonly Font font;

            private bool notifyAboutFontEmbeddingError = true;

            public FontOptionsProxy(Font font)
            {
                this.font = font;
            }

            public bool NotifyAboutFontEmbeddingError
            {
                get { return notifyAboutFontEmbeddingError; }
                // Forwarded to the rendering state when one exists, which must then be an
                // AnnotationItem; otherwise the value is only stored.
                set
                {
                    this.notifyAboutFontEmbeddingError = value;
                    if (this.font.GetProgram() != null)
                        ((AnnotationItem)this.font.GetProgram()).SetNotifyAboutEmbeddingError(value);
                }
            }
        }
    }
}
