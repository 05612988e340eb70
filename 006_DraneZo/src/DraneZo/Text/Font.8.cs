/*
 * Wraps one PDF font behind public name, embedding and subsetting flags, and forwards most work to
 * an IFontProgram and/or an IPdfElement source. A font is built either from a bare source element,
 * where the flags are plain stored values, or through Initialize, which binds a program and sets
 * initialized. After that, the IsEmbedded and IsSubset setters push changes into the program and
 * read its state back. Both setters raise the EmbeddedChanged handlers that AddChangedHandler and
 * RemoveChangedHandler maintain. Measuring and saving use the program first and fall back to the
 * source element.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

namespace DraneZo.Text
{
    /// <summary>
    /// Represents the font of PDF
    /// </summary>
    public sealed class Font
    {

        #region Appearance fields

        /// <summary>
        /// Plain value that FontName returns; after Initialize it comes from the program, or from a
        /// fallback label when the program gives no name.
        /// </summary>
        string name;
        bool isEmbedded;
        bool isSubset;
        bool isAccessible;
        /// <summary>
        /// Stays false until Initialize finishes; while false, the embedding and subsetting
        /// properties only read and write the local fields and never touch the program.
        /// </summary>
        bool initialized;
        string style;
        /// <summary>
        /// Only read by CheckFontSourceFormatForNet45; a null document makes that check return
        /// false.
        /// </summary>
        INodeInfo document;
        #endregion
        private System.EventHandler EmbeddedChanged;

        #region Implementation fields

        FontOptionsProvider options;
        IFontProgram program;
        IPdfElement source;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="Font" /> class. 
        /// </summary>
        /// <param name="font">Text font.</param>
        internal Font(IPdfElement font)
        {
            // A non-system descriptor is treated as embedded and subset; initialized is still
            // false here, so both setters only store the values.
            this.SetSource(font);
            this.name = this.GetSource().GetLabel();

            this.isAccessible = true;
            if (!(font is SystemFontDescriptor))
            {
                this.IsEmbedded = true;
                this.IsSubset = true;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Font"/> class.
        /// </summary>
        /// <param name="document">The document.</param>
        /// <param name="fontOfDocument">The font of document.</param>
        internal Font(INodeInfo document, IFontProgram fontOfDocument)
        {
            this.Initialize(document, fontOfDocument);
        }

        #endregion

        #region Propeties
        internal void AddChangedHandler(System.EventHandler e)
        {
            // Lock-free add: read the current delegate, combine, and swap it in only if no other
            // thread changed it meanwhile; otherwise loop with the newer value.
            var invocationList = this.EmbeddedChanged;
            System.EventHandler comparand;
            do
            {
                comparand = invocationList;
                System.EventHandler value = (System.EventHandler)System.Delegate.Combine(comparand, e);
                invocationList = System.Threading.Interlocked.CompareExchange<System.EventHandler>(ref this.EmbeddedChanged, value, comparand);
            }
            while ((object)invocationList != (object)comparand);
        }
        internal void RemoveChangedHandler(System.EventHandler e)
        {
            // Same compare-and-swap loop as AddChangedHandler, using Delegate.Remove.
            var invocationList = this.EmbeddedChanged;
            System.EventHandler comparand;
            do
            {
                comparand = invocationList;
                System.EventHandler value = (System.EventHandler)System.Delegate.Remove(comparand, e);
                invocationList = System.Threading.Interlocked.CompareExchange<System.EventHandler>(ref this.EmbeddedChanged, value, comparand);
            }
            while ((object)invocationList != (object)comparand);
        }
        internal IFontProgram GetProgram() { return this.program; }
        internal void SetProgram(IFontProgram value) { this.program = value; }
        internal IPdfElement GetSource() { return this.source; }
        internal void SetSource(IPdfElement value) { this.source = value; }

        /// <summary>
        /// Gets name of the font.
        /// </summary>
        /// <value>The name.</value>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "string", Justification = "this is a proper name")]
        public string FontName
        {
            get { return this.name; }
        }

        /// <summary>
        /// Returns the font name. If the font has a subset prefix, it is excluded from the name.
        /// </summary>
        public string DecodedFontName
        {
            get
            {
                var fontDef = this.GetActiveProgram();
                // With no program or font dictionary, the stored name is returned unchanged.
                if (fontDef == null || fontDef.GetFontDictionary() == null)
                    return this.name;

                if (FontNameValidator.IsValid(this.name))
                    return this.name;

                // The dictionary's tag is wrapped as a PdfString so the program can map it to a
                // glyph name, which becomes the returned name.
                var font = new PdfString((INodeInfo)fontDef, fontDef.GetFontDictionary().GetItems().GetTag(), false);

                return fontDef.GetGlyphName((IBookmarkItem)font);
            }
        }

        /// <summary>
        /// Gets some font specific ASCII string from the font file. It is used to predict if similar fonts are used in page content. 
        /// This process greatly accelerates text get method.
        /// </summary>
        public string BaseFont
        {
            get
            {
                var fontDef = this.GetActiveProgram();
                if (fontDef == null || fontDef.GetFontDictionary() == null)
                    return string.Empty;
                return fontDef.GetFontDictionary().GetItems().GetTag();
            }
        }

        /// <summary>
        /// Retrieves most recent error that occurred during PDF font embedding.
        /// Embedding errors are not uncommon when working with third-party PDF and document files.
        /// </summary>
        public string GetLastFontEmbeddingError()
        {
            // The cast assumes every program set on a font is an EmbeddableFont.
            if (this.GetProgram() != null)
                return ((EmbeddableFont)this.GetProgram()).GetLastError();
            return string.Empty;
        }

        /// <summary>
        /// Gets a value indicating whether a font is embedded.
        /// </summary>
        public bool IsEmbedded
        {
            get
            {
                return this.isEmbedded;
            }
            set
            {
                // Turning embedding off clears subsetting first.
                if (!value)
                    this.IsSubset = false;

                // Only an initialized, accessible font passes the change to its program; otherwise
                // the flag is just stored.
                if (this.initialized && this.isAccessible)
                {
                    if (value)
                    {
                        // When the document's header version matches the checked value, a request
                        // to embed returns here with no change and no event.
                        if (CheckFontSourceFormatForNet45())
                            return;
                    }

                    this.GetProgram().SetEmbedded(value);
                    // The stored flag is read back from the program, so it can differ from the
                    // requested value.
                    this.isEmbedded = this.GetProgram().IsItalic();
                }
                else
                {
                    this.isEmbedded = value;
                }

                // The handler is copied to a local first so a concurrent RemoveChangedHandler
                // cannot null it between the check and the call.
                EventHandler handler = this.EmbeddedChanged;
                if (handler != null)
                {
                    handler(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether a font is subset.
        /// </summary>
        public bool IsSubset
        {
            get
            {
                // The getter reads the program's IsEmbedded only when the font is initialized,
                // accessible and the program's IsSerif is false; otherwise it returns the stored
                // field.
                if (!this.initialized)
                    return this.isSubset;
                if (!this.isAccessible)
                    return this.isSubset;
                if (this.GetProgram().IsSerif())
                    return this.isSubset;
                return this.GetProgram().IsEmbedded();
            }
            set
            {
                if (this.initialized && this.isAccessible && !this.GetProgram().IsSerif())
                {
                    if (value)
                    {
                        if (CheckFontSourceFormatForNet45())
                            return;
                    }

                    // True calls the program's Load and false calls its Save; both flags are then
                    // refreshed from the program before handlers run.
                    if (value)
                        this.GetProgram().Load();
                    else
                        this.GetProgram().Save();
                    this.isSubset = this.GetProgram().IsEmbedded();
                    this.isEmbedded = this.GetProgram().IsItalic();
                    EventHandler handler = this.EmbeddedChanged;
                    if (handler != null)
                    {
                        handler(this, EventArgs.Empty);
                    }
                }
                else
                {
                    this.isSubset = value;
                }

                // This reads the getter, so the program's state decides, not the requested value;
                // a subset font then always gets IsEmbedded set to true, which can raise the event
                // a second time.
                if (this.IsSubset)
                {
                    // When IsSerif is true, the program's base font is set to a name derived from
                    // FontName by CalculateSubsetPrefix.
                    if (this.GetProgram() != null && this.GetProgram().IsSerif())
                        (this.GetProgram() as EmbeddableFont).SetBaseFont(PdfObjectFactory.CreateName(PdfObjectFactory.CreateString(EmbeddableFont.CalculateSubsetPrefix(this.FontName))));
                    this.IsEmbedded = true;
                }
            }
        }

        /// <summary>
        /// Is font accessible.
        /// </summary>
        /// <value>If this value is <c>true</c>, the font is accessible.</value>
        public bool IsAccessible
        {
            get { return this.isAccessible; }
        }

        /// <summary>
        /// Turn on this option to notify about PDF font embedding errors. 
        /// Note that this option may help to determine whether only some fonts were embedded in PDF or not.
        /// </summary>
        public IFontOptions FontOptions
        {
            // The options object is created on first access and then reused.
            get { return this.FontOptionsLazy; }
        }

        #endregion

        #region Interface methods

        /// <summary>
        /// Currently identical to GetProgram.
        /// </summary>
        internal IFontProgram GetActiveProgram()
        {
            return this.GetProgram();
        }

        internal IPdfElement GetEffectiveSource()
        {
            // Order of preference: the explicit source, then the program's Matrix, otherwise null.
            if (this.GetSource() != null)
                return this.GetSource();
            if (this.GetProgram() != null && this.GetProgram().Matrix() != null)
                return this.GetProgram().Matrix();
            return null;
        }

        internal string GetInternalName()
        {
            // Fonts without a program report their public name; otherwise the program's Subtype is
            // used.
            if (this.GetProgram() == null)
                return this.FontName;
            return this.GetProgram().Subtype();
        }

        internal void Initialize(INodeInfo document, IFontProgram fontOfDocument)
        {
            // Every flag is reset and initialized cleared, so setters called during setup do not
            // reach the program.
            this.isEmbedded = false;
            this.isAccessible = false;
            this.initialized = false;
            this.isSubset = false;
            this.document = document;
            this.SetProgram(fontOfDocument);
            if (fontOfDocument.GetFontFile() != null)
                this.isEmbedded = fontOfDocument.IsItalic();
            this.name = fontOfDocument.FontName();

            // For a missing or empty name: a symbolic program with Kerning uses the Kerning label,
            // otherwise the Glyphs label; if Glyphs is null the name stays empty.
            if (this.name == null || this.name == string.Empty)
            {
                if (fontOfDocument.Glyphs() != null)
                {
                    if (fontOfDocument.IsSymbolic() && fontOfDocument.Kerning() != null)
                        this.name = fontOfDocument.Kerning().GetLabel();
                    else
                        this.name = fontOfDocument.Glyphs().GetLabel();
                }
            }
            this.isSubset = fontOfDocument.IsEmbedded();
            if (this.isSubset)
            {
                // The parsed name replaces the stored name; the parsed style is then overwritten
                // by the program's FamilyName.
                FontNameParser.ParseStyle(this.name, out this.name, out this.style);
                this.style = fontOfDocument.FamilyName();
            }

            this.isAccessible = fontOfDocument.HasWidths();

            // Reading FontOptions here creates the options object; the option defaults to true, so
            // the font registers as an error listener unless it was turned off earlier.
            if (this.FontOptions.NotifyAboutFontEmbeddingError)
                ((EmbeddableFont)fontOfDocument).RegisterErrorListener(this);

            // Set last, so the properties route to the program only once setup is complete.
            this.initialized = true;
        }

        internal Font Clone()
        {
            // A shallow copy: the clone shares the program, source, options object and handler
            // list with this font, and the options object still belongs to the original font.
            return (Font)this.MemberwiseClone();
        }
        #endregion

        #region Methods
        /// <summary>
        /// Save font as TTF file.
        /// </summary>
        /// <param name="stream">The stream.</param>
        public void Save(Stream stream)
        {
            // Writes the raw bytes of the first stream in the effective source's text format.
            var data = AnnotationFactory.ReadBytes(GetEffectiveSource().GetTextFormat().GetStreams()[0]);
            stream.Write(data, 0, data.Length);
        }

        /// <summary>
        /// Measure the width of string.
        /// </summary>
        /// <param name="str">The str.</param>
        /// <param name="fontSize">Size of the font.</param>
        /// <returns>Width of string.</returns>
        public double MeasureString(string str, float fontSize)
        {
            // Prefers the program's measurement, then the source's style; with neither, the width
            // is 0.
            if (this.GetActiveProgram() != null)
                return this.GetActiveProgram().MeasureText(str, fontSize);
            if (this.GetEffectiveSource() != null)
                return this.GetEffectiveSource().GetStyle().MeasureText(str, fontSize);
            return 0.0f;
        }
        #endregion
        bool CheckFontSourceFormatForNet45()
        {
            if (this.document == null) return false;
            // True only when the header version string equals the decoded constant; IsEmbedded and
            // IsSubset then refuse to turn on.
            if (this.document.XrefTable().GetHeader().Version.Equals(StringDecoder.Decode(-1297350599)))
                return true;

            return false;
        }
        #region LazyOptions
        FontOptionsProvider FontOptionsLazy { get { return this.options ?? (this.options = new FontOptionsProvider(this)); } }

        private sealed class FontOptionsProvider : IFontOptions
        {
            private readonly Font owner;
            /// <summary>
            /// Defaults to true, which Initialize reads to decide whether to register for embedding
            /// errors.
            /// </summary>
            private bool notifyAboutFontEmbeddingError = true;

            public FontOptionsProvider(Font owner)
            {
                this.owner = owner;
            }

            public bool NotifyAboutFontEmbeddingError
            {
                get { return this.notifyAboutFontEmbeddingError; }
                set
                {
                    this.notifyAboutFontEmbeddingError = value;
                    // Changes are forwarded to the program at once when one is set; otherwise only
                    // the flag is stored.
                    if (this.owner.GetProgram() != null)
                        ((EmbeddableFont)this.owner.GetProgram()).SetNotifyAboutErrors(value);
                }
            }
        }
        #endregion
    }
}
