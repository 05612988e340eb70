using System;
using System.Collections.Generic;
using DraneZo;
using DraneZo.Text;

internal abstract class FontResource : LazyPdfObject, IFontHost, IChannelState, IStreamObject, DocumentContext
{
    /// <summary>
    /// The cached font descriptor.
    /// </summary>
    protected IDocumentElement CachedDescriptor;

    /// <summary>
    /// Is font embedding forced.
    /// </summary>
    private bool isForced;
    /// <summary>
    /// Is font embedded.
    /// </summary>
    private bool isEmbedded;
    /// <summary>
    /// Is font embedded in correct way.
    /// </summary>
    private bool isEmbeddedCorrectly;
    /// <summary>
    /// The license check passed flag.
    /// </summary>
    private bool isLicensed;
    /// <summary>
    /// The font program.
    /// </summary>
    private IDocumentNode3 fontProgram;
    /// <summary>
    /// The font.
    /// </summary>
    private FontFile2 font;
    /// <summary>
    /// The Font Substitution class.
    /// </summary>
    private FontSubstitution substitution;
    /// <summary>
    /// The Parsed Font.
    /// </summary>
    private FontFile2 parsedFont;
    /// <summary>
    /// Embedded font name.
    /// </summary>
    private string fontName;
    /// <summary>
    /// Embedded font subset name.
    /// </summary>
    private string subsetName;
    /// <summary>
    /// The text layout.
    /// </summary>
    protected ITextLayout textLayout;
    /// <summary>
    /// The cache of the fonts dictionaries (embedded fonts only)
    /// </summary>
    private INamedValueMap resourceDict;
    /// <summary>
    /// Flag indicates that the license check of the font is suppressed.
    /// </summary>
    private bool licenseCheckSuppressed;
    /// <summary>
    /// The base font program.
    /// </summary>
    private IDocumentNode3 baseProgram;
    /// <summary>
    /// The requested subset value.
    /// </summary>
    private bool subsetRequested;
    /// <summary>
    /// The char subset value.
    /// </summary>
    private bool? charSubset;
    /// <summary>
    /// The document used for later embedding/subsetting - it's different from the document the font was created with
    /// </summary>
    private PageRenderer2 encoding;
    /// <summary>
    /// A flag indicating whether the font embedding errors should be thrown.
    /// </summary>
    private bool throwOnError;
    /// <summary>
    /// The reference to aspose font being created over font resource.
    /// </summary>
    private Font libraryFont;

    public abstract double MeasureText(string text, double fontSize);
    public abstract double MeasureText(string text, double fontSize, out CoordinatePair2[] positions);
    public abstract double MeasureText(ITextCursor text, double fontSize);
    public abstract double MeasureText(ITextCursor text, double fontSize, out CoordinatePair2[] positions);
    public abstract void MeasureLayout(ITextCursor text, double fontSize, out double width, out double height, out CoordinatePair2[] positions, out bool truncated, bool flag);
    public abstract double MeasureRange(ITextCursor text, int start, int length, double fontSize);
    public abstract double MeasureRange(ITextCursor text, int start, int length, double fontSize, out CoordinatePair2[] positions);
    public abstract double MeasureRange(ITextCursor text, int start, int length, double fontSize, out CoordinatePair2[] positions, bool flag);
    public abstract double GetDefaultWidth();
    internal abstract void WriteStream(IChannelState fontFile);

    /// <summary>
    /// The embedded font cache.
    /// </summary>
    protected Dictionary<string, object> metricCache = new Dictionary<string, object>();
    /// <summary>
    /// The font IsValid
    /// </summary>
    private bool isValid = true;
    /// <summary>
    /// Logged font error
    /// </summary>
    private string errorMessage = string.Empty;

    /// <summary>
    /// Initializes a new instance of the <see cref="FontResource" /> class
    /// using font dictionary.
    /// </summary>
    /// <param name="channel">The font dictionary</param>
    protected FontResource(IChannelState channel) : base((DocumentContext)channel, channel.ObjectNumber(), channel.Generation())
    {
    }

    private static volatile System.Security.Cryptography.RNGCryptoServiceProvider random = null;
    private static object randomLock = new object();

    /// <summary>
    /// Prepare font resources.
    /// </summary>
    protected void InitUsable()
    {
        if (this.GetFontDescriptor() != null)
        {
            this.SetUsable(this.GetFontDescriptor().GetChildrenB() != null || this.GetFontDescriptor().GetChildrenC() != null || this.GetFontDescriptor().GetChildrenA() != null);
        }
        else
        {
            this.SetUsable(false);
        }
    }

    /// <summary>
    /// Gets the writing mode.
    /// </summary>
    /// <returns>Writing mode.</returns>
    public INamedValue GetRoot()
    {
        // When the entry is absent, a new PathReference is returned instead of null.
        if (this.GetResourceDict().ContainsKey(StringDecoder2.GetString(1580725613)))
        {
            return this.GetResourceDict().GetChild(StringDecoder2.GetString(1580725613)).GetYuv();
        }

        return new PathReference();
    }

    /// <summary>
    /// Gets the font subtype.
    /// </summary>
    public INamedValue GetContainer()
    {
        return this.GetResourceDict().GetChild(StringDecoder2.GetString(1580230355)).GetYuv();
    }

    /// <summary>
    /// Gets or sets the Font Substitution class.
    /// </summary>
    /// <value>The font substitution.</value>
    public FontSubstitution GetSubstitution()
    {
        return this.substitution;
    }

    /// <summary>
    /// Gets or sets the base font.
    /// </summary>
    /// <value>The base font.</value>
    public INamedValue GetLayer()
    {
        if (this.GetResourceDict() != null && this.GetResourceDict().ContainsKey(StringDecoder2.GetString(1580230312)))
        {
            return this.GetResourceDict().GetChild(StringDecoder2.GetString(1580230312)).GetYuv();
        }

        return null;
    }

    /// <summary>
    /// Sets the base font.
    /// </summary>
    /// <param name="value">The value.</param>
    public void SetFontName(INamedValue value)
    {
        if (this.GetResourceDict().ContainsKey(StringDecoder2.GetString(1580230312)))
        {
            this.GetResourceDict().AddChild(StringDecoder2.GetString(1580230312), (IStreamObject)value);
        }
        else
        {
            this.GetResourceDict().SetChild(StringDecoder2.GetString(1580230312), (IStreamObject)value);
        }

        //BaseFontName, TypeFaceName, Style are not valid fo new value. Regenerate
        this.fontName = (string)null;
        this.subsetName = (string)null;
    }

    /// <summary>
    /// Gets or sets the font file.
    /// </summary>
    /// <value>The font file.</value>
    public virtual IDocumentElement GetFontDescriptor()
    {
        if ((this.CachedDescriptor == null) && (this.GetResourceDict() != null) && this.GetResourceDict().ContainsKey(StringDecoder2.GetString(1580228935)))
        {
            IStreamObject fontFile = this.GetResourceDict().GetChild(StringDecoder2.GetString(1580228935));

            // A direct descriptor value is wrapped in a new dictionary that takes the next free
            // object number. An indirect one is used as it is.
            if (!fontFile.HasWav())
            {
                IChannelState channel = PdfObjectFactory.CreateDictionaryWithParent(this, this.GetOwner().NextObjectNumber(), 0, fontFile);
                this.CachedDescriptor = PdfObjectFactory.CreateFontDescriptor(this, channel);
            }
            else
            {
                this.CachedDescriptor = PdfObjectFactory.CreateFontDescriptor(this, fontFile.GetWav());
            }
        }
        return this.CachedDescriptor;
    }

    /// <summary>
    /// Sets the font file.
    /// </summary>
    /// <param name="ff">The ff.</param>
    internal void SetDescriptor(IDocumentElement ff)
    {
        this.GetResourceDict().SetChild(StringDecoder2.GetString(1580228935), (IStreamObject)ff);
        this.CachedDescriptor = ff;
    }

    /// <summary>
    /// Gets the program of the font.
    /// </summary>
    /// <value>The program of the font.</value>
    public virtual IDocumentNode3 GetMetrics()
    {
        this.EnsureFont();

        // A registered composite mapping always takes precedence over the font's own program.
        var composite = this.GetCompositeFont();
        if (composite != null)
            return composite;

        // The program is built once from the resolved font. If building it throws, a program is
        // recovered from the embedded data or from a substitute.
        if (this.fontProgram == null && this.font != null)
        {
            try
            {
                this.fontProgram = PdfObjectFactory.LoadFontFromCache(this.GetResolvedSettings(), this.font);
            }
            catch
            {
                this.CreateSubstituteProgram(); // Create a substitute program.
            }
        }

        return this.fontProgram;
    }

    /// <summary>
    /// Sets the program of the font.
    /// </summary>
    /// <param name="value">The program of the font.</param>
    public virtual void SetFontFile(IDocumentNode3 value)
    {
        // A program set from outside replaces any substitution and makes the font valid again.
        // Cached metrics are cleared because they came from the previous program.
        this.substitution = null;
        this.isValid = true;
        this.fontProgram = value;
        this.font = this.fontProgram.Context();
        this.ClearMetricCache();
    }

    /// <summary>
    /// Gets the font program without embedding.
    /// This property allow to get font program for draw informatiom about glyphs.
    /// Sometimes font can be extracted but isn't embeddable.
    /// </summary>
    /// <returns></returns>
    internal IDocumentNode3 ResolveFontFile()
    {
        return this.fontProgram;
    }

    /// <summary>
    /// Gets the font.
    /// </summary>
    /// <value>The font.</value>
    public FontFile2 GetFontInfo()
    {
        this.EnsureFont();
        return this.font;
    }

    /// <summary>
    /// Gets the TT font program.
    /// </summary>
    /// <value>The TT font program.</value>
    public IDocumentNode3 GetBaseMetrics()
    {
        this.EnsureFont();
        if (this.baseProgram == null)
        {
            // The base program exists only for substituted fonts with a parsed original.
            // Forced-embedding fonts load it without resolved settings.
            if (this.IsEmbedded() && this.parsedFont != null)
            {
                if (this.IsVerticalLayout())
                {
                    this.baseProgram = PdfObjectFactory.LoadFontFromCache(this.parsedFont);
                }
                else
                {
                    this.baseProgram = PdfObjectFactory.LoadFontFromCache(this.GetResolvedSettings(), this.parsedFont);
                }
            }
        }

        return this.baseProgram;
    }

    /// <summary>
    /// Gets the TT font.
    /// </summary>
    /// <value>The TT font.</value>
    public FontFile2 GetBaseFontInfo()
    {
        this.EnsureFont();
        return this.parsedFont;
    }

    /// <summary>
    /// Uniquely identifies this font instance.
    /// </summary>
    /// <value>The unique ID.</value>
    public string GetFamilyName()
    {
        this.EnsureFont();

        var fontKey = string.Empty;
        if (this.GetPdfValue() != null && this.GetPdfValue().HasWav())
        {
            fontKey = StringDecoder2.GetString(1580704257);
            if (this.GetResourceDict().ContainsKey(StringDecoder2.GetString(1581179638)))
            {
                //We need to make sure that each file for subset has different name key => use unique proxy id.
                fontKey += this.GetResourceDict().GetChild(StringDecoder2.GetString(1581179638)).GetSm().GetUniqueId().ToString();
            }
            else
            {
                fontKey += this.GetPdfValue().GetWav().ObjectNumber().ToString();
            }
        }

        // The key combines the base font name, the length of the first font table, and, for fonts
        // stored as indirect objects, a marker plus either a unique proxy id or the object number.
        // This gives different subset files different keys.
        return (this.GetLayer().GetValue() + this.GetFontInfo().GetTables()[0].GetLength().ToString()) + fontKey;
    }

    /// <summary>
    /// Converts unit per em (defined within the font) to the units per 1000.
    /// </summary>
    /// <param name="ch">The ch.</param>
    /// <param name="value">The value.</param>
    /// <returns>Converted value.</returns>
    public virtual double MeasureChar(char ch, double value)
    {
        char cid = ch;
        if (this.GetTextLayout() != null)
        {
            // The char is transliterated before lookup, so the width matches the glyph that is
            // actually drawn.
            cid = ((IStringOps)this.GetTextLayout()).TransliterateChar(cid);
            GlyphInfo glyph = this.GetTextLayout().GetSpan((int)cid);
            //If there is no such glyph then font will return INotdefChar. This kind of char may have 0 width.
            ShapeContainer hmtxEntry = this.GetMetrics().GetGlyphMetrics().GetGlyphShape(glyph);
            // The glyph box width is in thousandths of the font size. For example, a width of 600
            // at value 12 gives 600 * 12 / 1000 = 7.2. Without a text layout the width is 0.
            return (double)(hmtxEntry.GetBounds().GetRight() - hmtxEntry.GetBounds().GetLeft()) * value / (double)1000;
        }

        return (double)(0);
    }

    /// <summary>
    /// Gets the valid encoded string.
    /// </summary>
    /// <param name="text">The text.</param>
    /// <param name="isLatn">If set to <c>true</c> the rest of the text is read, otherwise a token.</param>
    /// <returns>The encoded string</returns>
    public virtual string GetSubstring(ITextCursor text, bool isLatn)
    {
        IStringOps encoding = this.GetTextLayout();
        // The cursor must be bound to this font's layout before reading, so tokens are split by
        // its encoding.
        text.SetState(encoding);
        if (!isLatn)
        {
            return text.ReadToken();
        }
        else
        {
            return text.ReadRest();
        }
    }

    /// <summary>
    /// Gets the valid encoded string.
    /// </summary>
    /// <param name="text">The text.</param>
    /// <returns>The encoded string</returns>
    public virtual string GetSubstring(ITextCursor text)
    {
        return this.GetSubstring(text, false);
    }

    /// <summary>
    /// Gets the width of the space char.
    /// </summary>
    /// <param name="fontSize">Size of the font.</param>
    /// <returns>The width of the space char.</returns>
    public virtual double ToPixels(double fontSize)
    {
        // A fixed 50 units per 1000, so a size of 12 gives 0.6.
        return 50d * (double)fontSize / (double)1000;
    }

    /// <summary>
    /// Gets the width of the underscore char.
    /// </summary>
    /// <param name="fontSize">The size of the font.</param>
    /// <returns>The width of the underscore char.</returns>
    public virtual double ToPoints(double fontSize)
    {
        // A fixed -100 units per 1000, so a size of 12 gives -1.2.
        return -100d * (double)fontSize / (double)1000;
    }

    /// <summary>
    /// Gets maximum width correction factor of the thin char [-, ]
    /// </summary>
    /// <param name="fontSize">The size of the font.</param>
    /// <returns>The width correction.</returns>
    public virtual double ToEms(double fontSize)
    {
        double correction = 0;
        // The descriptor value is read once and cached until ClearMetricCache runs. A missing
        // descriptor or entry counts as 0. For example, 250 at size 12 gives 3.
        if (!this.metricCache.ContainsKey(StringDecoder2.GetString(1580228962)))
        {
            if (this.GetFontDescriptor() == null || this.GetFontDescriptor().GetMarginRight() == null)
            {
                correction = 0;
            }
            else
            {
                correction = this.GetFontDescriptor().GetMarginRight().ToDouble();
            }

            this.metricCache[StringDecoder2.GetString(1580228962)] = correction;
        }
        else
        {
            correction = (double)this.metricCache[StringDecoder2.GetString(1580228962)];
        }

        return correction / 1000d * fontSize;
    }

    /// <summary>
    /// Gets maximum width correction factor of the wide char [ ]
    /// </summary>
    /// <param name="fontSize">The size of the font.</param>
    /// <returns>The width correction.</returns>
    public virtual double ToUnits(double fontSize)
    {
        double correction = 0;
        if (!this.metricCache.ContainsKey(StringDecoder2.GetString(1580228977)))
        {
            if (this.GetFontDescriptor() == null || this.GetFontDescriptor().GetMarginLeft() == null)
            {
                correction = 0;
            }
            else
            {
                correction = this.GetFontDescriptor().GetMarginLeft().ToDouble();
            }

            // Only zero or negative corrections are kept, and a positive value is clamped to 0.
            // For example, -200 at size 10 gives -2.
            if (correction > 0)
                correction = 0;
            this.metricCache[StringDecoder2.GetString(1580228977)] = correction;
        }
        else
        {
            correction = (double)this.metricCache[StringDecoder2.GetString(1580228977)];
        }

        return correction / 1000d * fontSize;
    }

    /// <summary>
    /// Returns true if the specified text can be encoded to the valid string.
    /// </summary>
    /// <param name="ch">The text.</param>
    /// <param name="text">The valid encoded string.</param>
    /// <returns>True if processed string is valid.</returns>
    public virtual bool TryGetSpan(NamedBuffer ch, out ITextCursor text, IReadable metrics = null)
    {
        // This always succeeds. The text is transliterated through the current layout before the
        // string object is built.
        ITextCursor temp = PdfObjectFactory.CreateStringObjectWithFlag(((IStringOps)this.GetTextLayout()).TransliterateText(ch.Key), this, false);
        text = temp;
        return true;
    }

    /// <summary>
    /// Returns true if the specified text can be encoded to the valid string.
    /// </summary>
    /// <param name="ch">The text.</param>
    /// <param name="text">The valid encoded string.</param>
    /// <returns>True if processed string is valid.</returns>
    public bool TryGetSpan(string ch, out ITextCursor text, IReadable metrics = null)
    {
        return this.TryGetSpan(new NamedBuffer(ch), out text, metrics);
    }

    /// <summary>
    /// Gets the encoding.
    /// </summary>
    /// <value>The encoding.</value>
    public virtual ITextLayout GetTextLayout()
    {
        if (this.textLayout == null)
        {
            // The layout is created on first use and then reused until a subclass replaces
            // textLayout.
            this.textLayout = HandlerRegistry2.GetOrCreateWrapper(this);
        }

        return this.textLayout;
    }

    /// <summary>
    /// Recover font as an open type font fully embedded with all glyphs.
    /// </summary>
    public virtual void RecoverAsOpenType()
    {
        IDocumentNode3 program;
        if (this.GetMetrics() is Binder2)
        {
            program = ((Binder2)this.GetMetrics()).GetLazyInner();
        }
        else
        {
            program = this.GetMetrics();
        }

        // The composite mapping must be dropped before renaming. Otherwise GetMetrics would keep
        // returning the composite program after recovery.
        ResourceCache5.GetInstance(this.GetResourceDict()).Unregister(this);

        string name;
        if (program.Author() != null)
        {
            name = program.Author();
        }
        else if (this.GetLayer() != null)
        {
            name = this.GetLayer().GetYuv().GetValue();
        }
        else
        {
            name = null;
        }

        this.SetFontName(PdfObjectFactory.CreateName(PdfObjectFactory.SanitizeName(name)));

        // A subset prefix is exactly six characters followed by '+', so only a '+' at index 6 is
        // stripped. For example, "ABCDEF+Arial" becomes "Arial", while "AB+Arial" stays unchanged.
        // The length check keeps a bare "ABCDEF+" as it is.
        int pos = this.GetLayer().GetValue().IndexOf('+');
        if (pos == 6 && this.GetLayer().GetValue().Length > (pos + 1))
        {
            this.SetFontName(PdfObjectFactory.CreateName(this.GetLayer().GetValue().Remove(0, pos + 1)));
        }

        if (this.GetFontDescriptor() != null)
        {
            this.GetFontDescriptor().SetParent(this.GetLayer());
        }
        // Clearing subsetName and the program makes the next IsSymbolic or GetMetrics call
        // re-derive state from the new untagged base font.
        this.isEmbeddedCorrectly = false;
        this.subsetName = null;
        //We need to recalculate lastly selected font resource name - because have changed base font.
        this.ResetFontFile();
    }

    /// <summary>
    /// Recover font as a subset font with a tagged name.
    /// CFF fonts and fonts with a fallback font are only marked as subset.
    /// </summary>
    public virtual void Prepare()
    {
        // This assumes GetMetrics returns a PdfElement. A null or different type makes the next
        // line throw.
        PdfElement typeProgram = this.GetMetrics() as PdfElement;
        // CFF fonts and fonts with a fallback cannot be re-tagged here. They are only flagged as
        // subset, and isEmbeddedCorrectly is set to false.
        if (typeProgram.Id() == FontFormat.CompactFontFormat
            || (typeProgram is OpenTypeFont && ((OpenTypeFont)typeProgram).GetFallbackFont() != null))
        {
            this.isEmbeddedCorrectly = false;
            this.SetSubset(true);

            return;
        }

        // The composite mapping is registered before the name changes, so later GetCompositeFont
        // calls find it for this resource.
        ResourceCache5.GetInstance(this.GetResourceDict()).Register(this, typeProgram.BuildMetrics());
        // The program's own name is preferred. The PostScript name from the base font is used only
        // when the program has none.
        var name = (typeProgram.Author() == null) ? this.GetPostScriptName() : typeProgram.Author();
        this.SetFontName(PdfObjectFactory.CreateName(PdfObjectFactory.SanitizeName(GenerateSubsetTag(name))));
        this.SetSubset(true);
        this.isEmbeddedCorrectly = true;
    }

    /// <summary>
    /// Builds a subset-tagged name: six random capitals, a '+', then the name. For "Arial" the
    /// result has 6 + 1 + 5 = 12 characters, such as "KQZDTA+Arial". A null name throws at
    /// name.Length.
    /// </summary>
    internal static string GenerateSubsetTag(string name)
    {
        // Random 6-character (use only upper case referring PDF specifications) tag for the beginning of the font name

        if (FontResource.random == null)
        {
            object lockThis = FontResource.randomLock;
            bool lockWasTaken = false;
            try
            {
                System.Threading.Monitor.Enter(lockThis, ref lockWasTaken);
                if (FontResource.random == null)
                {
                    FontResource.random = new System.Security.Cryptography.RNGCryptoServiceProvider();
                }
            } finally { if (lockWasTaken) System.Threading.Monitor.Exit(lockThis); }
        }

        // The capacity covers the name plus six tag characters plus '+'.
        System.Text.StringBuilder sb = new System.Text.StringBuilder(name.Length + 7);//6+random and +

        for (int i = 0; i < 6; ++i)
        {
            //Use uppercase as per PDF specifications
            sb.Append((char)SecureStrings.NextInt(FontResource.random, 65, 88));
        }

        sb.Append('+');
        sb.Append(name);

        return sb.ToString();
    }

    /// <summary>
    /// Recover font as a font fully embedded with all glyphs.
    /// </summary>
    public virtual void Commit()
    {
        // The data is built from the current program. If that is a composite registered by
        // Prepare, the composite is what gets written.
        byte[] data = this.BuildFontData();
        PdfStream stream = PdfObjectFactory.CreateStreamFromBytes(this, ObjectKind3.FontProgram, data);
        ((INamedValueMap)stream).SetChild(StringDecoder2.GetString(1580229068), (IStreamObject)PdfObjectFactory.CreateNumber(data.Length));
        IChannelState ff = PdfObjectFactory.CreateDictionaryWithParent(this, this.GetOwner().NextObjectNumber(), 0, (IStreamObject)stream);
        this.WriteStream(ff);
        this.SetSubset(true);
        this.isEmbeddedCorrectly = true;
        this.ResetFontFile();
        // The composite mapping is removed last, after the stream is written and the program
        // reset. Removing it earlier would make BuildFontData lose the composite.
        ResourceCache5.GetInstance(this.GetResourceDict()).RemoveEntry(this);
    }

    /// <summary>
    /// Gets whether the font program is a composite font.
    /// </summary>
    public bool HasUnderline()
    {
        return this.GetMetrics() is Binder2;
    }

    /// <summary>
    /// Gets a CompositeFont instance if one exists.
    /// </summary>
    public virtual Binder2 GetCompositeFont()
    {
        return ResourceCache5.GetInstance(this.GetResourceDict()).FindMapping(this);
    }

    /// <summary>
    /// Gets a value indicating whether this font can be changed during text extraction..
    /// </summary>
    /// <value><c>true</c> if this font changed; otherwise, <c>false</c>.</value>
    public virtual bool HasKerning()
    {
        return false;
    }

    /// <summary>
    /// Gets the fonts dictionaries (embedded fonts only)
    /// </summary>
    public INamedValueMap GetResourceDict()
    {
        if (this.resourceDict == null)
        {
            // The resolved dictionary is cached. It stays null when the object does not resolve to
            // a dictionary, in which case callers such as SetFontName throw.
            this.resourceDict = this.Resolve() as INamedValueMap;
        }

        return this.resourceDict;
    }

    /// <summary>
    /// Gets a value indicating whether it's always required to embed the font.
    /// </summary>
    public bool IsVerticalLayout()
    {
        return this.isForced;
    }

    /// <summary>
    /// Gets a value indicating whether the font subtype matches the special subtype.
    /// </summary>
    public bool IsSubtypeMatch()
    {
        // Only unlicensed fonts can match. A Type 3 font whose parent font is licensed never
        // matches, even if its subtype does.
        if (!this.isLicensed)
        {
            FontFile type3Font = this as FontFile;
            if (type3Font != null)
            {
                FontResource parent = type3Font.ParentFont() as FontResource;
                if ((parent != null) && parent.isLicensed)
                    return false;
            }

            PdfFontWrapper wrapper = this as PdfFontWrapper;
            if (wrapper != null && wrapper.GetWrappedTarget() != null &&
                wrapper.GetWrappedTarget().GetContainer() != null &&
                wrapper.GetWrappedTarget().GetContainer().GetValue() == StringDecoder2.GetString(1581146151))
            {
                return true;
            }

            if ((this.GetContainer() != null) && (this.GetContainer().GetValue() == StringDecoder2.GetString(1581146151)))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Gets a value indicating whether the font is substituted.
    /// </summary>
    public bool IsEmbedded()
    {
        this.EnsureFont();
        return this.substitution != null;
    }

    /// <summary>
    /// Gets a value indicating whether this font is embedded.
    /// </summary>
    public virtual bool IsSymbolic()
    {
        // Names are resolved lazily. SetFontName and RecoverAsOpenType null subsetName so that the
        // next call re-parses the tag.
        if (this.subsetName == null)
        {
            this.ResolveNames();
        }

        return this.isEmbeddedCorrectly;
    }

    /// <summary>
    /// Gets a value indicating whether the font was loaded from a system font folder.
    /// </summary>
    public virtual bool IsFixedPitch()
    {
        this.EnsureFont();
        if (this.font != null)
        {
            if ((this.font.GetTables() != null) && (this.font.GetTables().Length > 0))
            {
                FileStreamSource material = this.font.GetTables()[0].GetSource() as FileStreamSource;

                if (material == null)
                {
                    ThreadStreamWrapper wrapper = this.font.GetTables()[0].GetSource() as ThreadStreamWrapper;
                    if (wrapper != null)
                    {
                        material = wrapper.GetInner() as FileStreamSource;
                    }
                }

                if (material != null)
                {
                    var name = material.GetPath().ToLower();
                    switch (Environment2.DetectPlatform())
                    {
                        case RenderMode2.Windows:
                            return name.StartsWith(CommonHelpers.GetSystemRootPath());
                        case RenderMode2.Unix:
                            foreach (var folderName in CommonHelpers.GetFontFolders())
                            {
                                if (name.StartsWith(folderName))
                                {
                                    return true;
                                }
                            }

                            break;
                    }
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Gets the name of the font.
    /// </summary>
    /// <value>The name of the font.</value>
    public string GetPostScriptName()
    {
        if (this.fontName == null)
        {
            this.ResolveNames();
        }

        return this.fontName;
    }

    /// <summary>
    /// Gets the name of the font with PDF font tag, e.g., "AAAAAA+TimesNewRoman".
    /// The method should only be used for embedding font program into PDF document!
    /// The method should not be invoked for obtaining name of substituted font.
    /// </summary>
    /// <value>The name of the font with tag.</value>
    public string GetFullName()
    {
        if (this.subsetName == null)
        {
            this.ResolveNames();
        }

        return this.subsetName;
    }

    /// <summary>
    /// Sets a value indicating whether it's always required to embed the font.
    /// </summary>
    protected void SetSubsetMode(bool value)
    {
        this.isForced = value;
    }

    /// <summary>
    /// Gets a value indicating whether this font is valid.
    /// </summary>
    public virtual bool HasStrikeout()
    {
        this.EnsureFont();
        return this.isValid;
    }

    /// <summary>
    /// Gets a value indicating whether this instance is subset.
    /// </summary>
    /// <value>
    /// <c>true</c> if this instance is subset; otherwise, <c>false</c>.
    /// </value>
    public virtual bool IsSubset()
    {
        // For forced-embedding or special-subtype fonts, subset state comes from whether the
        // descriptor holds a font file, and is initialised once. Other fonts report isEmbedded.
        if (this.IsVerticalLayout() || this.IsSubtypeMatch())
        {
            if (!this.charSubset.HasValue)
            {
                this.InitCharSubset();
            }

            return this.subsetRequested;
        }

        return this.isEmbedded;
    }

    /// <summary>
    /// Sets a value indicating whether this instance is subset.
    /// </summary>
    /// <param name="value">if set to <c>true</c> [value].</param>
    public virtual void SetSubset(bool value)
    {
        // The branch order matters: forced or special-subtype fonts, then composite fonts, then
        // ordinary valid fonts. Each branch returns, so a font is handled by only one of them.
        if (this.IsVerticalLayout() || this.IsSubtypeMatch())
        {
            if (!this.charSubset.HasValue)
            {
                this.InitCharSubset();
            }

            this.subsetRequested = value;

            // Enabling subsetting here only records the request. Nothing is embedded at this
            // point.
            if (value)
            {
                return;
            }

            // We should disable subsetting
            this.charSubset = false;

            if (this.GetFontDescriptor() != null)
            {
                if (this.GetFontDescriptor().GetDictionary().ContainsKey(StringDecoder2.GetString(1580228628)))
                {
                    this.GetFontDescriptor().GetDictionary().RemoveChild(StringDecoder2.GetString(1580228628));
                }
            }

            return;
        }

        // A composite font cannot be unembedded in place. It is recovered as a full OpenType font
        // instead, through the parent when this is a FontFile.
        if (this.GetCompositeFont() != null)
        {
            this.isEmbedded = value;
            if (!this.isEmbedded)
            {
                if (this is FontFile)
                {
                    ((FontFile)this).ParentFont().RecoverAsOpenType();
                    return;
                }

                this.RecoverAsOpenType();
            }

            return;
        }

        // Invalid fonts and forced-embedding fonts skip this branch, so isEmbedded stays unchanged
        // for them.
        if (this.HasStrikeout() && !this.IsVerticalLayout())
        {
            if (value)
            {
                // Try an embed font resource forcibly
                this.Embed();
                return;
            }

            if (this.GetFontDescriptor() != null)
            {
                // The hook runs before any font-file entry is removed, so subclasses still see the
                // embedded data.
                this.OnBeforeUnembed();
                if (this.GetFontDescriptor().GetDictionary().ContainsKey(StringDecoder2.GetString(1580228628)))
                {
                    var fontFile1 = this.GetFontDescriptor().GetDictionary().GetChild(StringDecoder2.GetString(1580228628)).GetWav();

                    // The referenced object is removed from the owner as well as from the
                    // descriptor, so the stream is not left behind unreferenced.
                    if (fontFile1 != null)
                        this.GetOwner().RemoveObject(fontFile1);
                    this.GetFontDescriptor().GetDictionary().RemoveChild(StringDecoder2.GetString(1580228628));
                }

                if (this.GetFontDescriptor().GetDictionary().ContainsKey(StringDecoder2.GetString(1580228911)))
                {
                    var fontFile2 = this.GetFontDescriptor().GetDictionary().GetChild(StringDecoder2.GetString(1580228911)).GetWav();

                    if (fontFile2 != null)
                        this.GetOwner().RemoveObject(fontFile2);
                    this.GetFontDescriptor().GetDictionary().RemoveChild(StringDecoder2.GetString(1580228911));
                }

                if (this.GetFontDescriptor().GetDictionary().ContainsKey(StringDecoder2.GetString(1581146265)))
                {
                    var fontFile3 = this.GetFontDescriptor().GetDictionary().GetChild(StringDecoder2.GetString(1581146265)).GetWav();

                    if (fontFile3 != null)
                        this.GetOwner().RemoveObject(fontFile3);
                    this.GetFontDescriptor().GetDictionary().RemoveChild(StringDecoder2.GetString(1581146265));
                }

                // Dropping font forces EnsureFont to resolve by name on next use, because the
                // descriptor no longer holds a font file.
                this.font = null;
                //We need to recalculate lastly selected font resource name - because have changed base font.
                this.ClearMetricCache();
            }

            // Enabling only records the flag when Embed has not already returned. Embed sets the
            // flag itself on success.
            this.isEmbedded = value;
        }
    }

    /// <summary>
    /// Embeds the font program.
    /// </summary>
    /// <returns>Object number of the embedded font file, 0 on failure, -1 if already embedded.</returns>
    public virtual int Embed()
    {
        // Do not subset embedded font
        if (this.isEmbedded)
        {
            return -1;
        }
        else
        {
            // Existing font-file entries are removed first, so a single new program is written.
            // They are removed only from the descriptor, not from the owner.
            if (this.GetFontDescriptor() != null)
            {
                if (this.GetFontDescriptor().GetDictionary().ContainsKey(StringDecoder2.GetString(1580228628)))
                {
                    this.GetFontDescriptor().GetDictionary().RemoveChild(StringDecoder2.GetString(1580228628));
                }

                if (this.GetFontDescriptor().GetDictionary().ContainsKey(StringDecoder2.GetString(1580228911)))
                {
                    this.GetFontDescriptor().GetDictionary().RemoveChild(StringDecoder2.GetString(1580228911));
                }

                if (this.GetFontDescriptor().GetDictionary().ContainsKey(StringDecoder2.GetString(1581146265)))
                {
                    this.GetFontDescriptor().GetDictionary().RemoveChild(StringDecoder2.GetString(1581146265));
                }
            }

            if (this.GetMetrics() == null)
            {
                this.ReportEmbeddingError(StringDecoder2.GetString(1581146658));
                return 0;
            }

            if (!this.IsEmbeddingAllowed())
            {
                this.ReportEmbeddingError(StringDecoder2.GetString(1581146824) + this.GetPostScriptName() + StringDecoder2.GetString(1580704161));
                return 0;
            }

            PdfStream font = null;

            // For these program names, a fully embedded font (not tagged, not composite) shares a
            // single stream per name through the font store. Other fonts always get a fresh
            // stream.
            if ((this.GetMetrics().Author() == StringDecoder2.GetString(1580727311)) || (this.GetMetrics().Author() == StringDecoder2.GetString(1581146754)))
            {
                //If is embedded - extract embedded. Logically if not just add. If substituted extract from file.
                if (!this.IsSymbolic() && !(this.GetMetrics() is Binder2))
                {
                    PdfStream r = null;

                    // Get or create ttf
                    if (!this.GetResolvedSettings().GetFontStore().GetStreams().TryGetStream(this.GetMetrics().Author(), out r))
                    {
                        byte[] ttf_data = this.BuildFontData();
                        if (ttf_data != null)
                        {
                            r = PdfObjectFactory.CreateStreamFromBytes(this, ObjectKind3.FontProgram, ttf_data);
                            ((INamedValueMap)r).SetChild(StringDecoder2.GetString(1580229068), (IStreamObject)PdfObjectFactory.CreateNumber(ttf_data.Length));
                            this.GetResolvedSettings().GetFontStore().GetStreams().AddStream(this.GetMetrics().Author(), r);
                        }
                    }

                    // The stored stream is materialised, so each embedding gets its own stream
                    // object.
                    if (r != null)
                        font = r.Materialize().GetAbma();
                }
                else
                {
                    byte[] ttf_data = this.BuildFontData();
                    if (ttf_data != null)
                    {
                        font = PdfObjectFactory.CreateStreamFromBytes(this, ObjectKind3.FontProgram, ttf_data);
                        ((INamedValueMap)font).SetChild(StringDecoder2.GetString(1580229068), (IStreamObject)PdfObjectFactory.CreateNumber(ttf_data.Length));
                    }
                }
            }
            else
            {
                byte[] ttf_data = this.BuildFontData();
                if (ttf_data != null)
                {
                    font = PdfObjectFactory.CreateStreamFromBytes(this, ObjectKind3.FontProgram, ttf_data);
                    ((INamedValueMap)font).SetChild(StringDecoder2.GetString(1580229068), (IStreamObject)PdfObjectFactory.CreateNumber(ttf_data.Length));
                }
            }

            if (font != null)
            {
                var fontFile = PdfObjectFactory.CreateDictionaryWithParent(this, this.GetOwner().NextObjectNumber(), 0, (IStreamObject)font);
                int objectNumber = fontFile.ObjectNumber();
                // The object number is taken before WriteStream so the caller gets the number of
                // the dictionary that was created.
                this.WriteStream(fontFile);

                // Perform subsetting
                this.OnAfterEmbed();

                this.isEmbedded = true;

                return objectNumber;
            }
            else
            {
                // Cannot embed font
                this.isValid = false;
                this.ReportEmbeddingError(StringDecoder2.GetString(1581146658));

                return 0;
            }
        }
    }

    /// <summary>
    /// Gets a document used for later embedding/subsetting - it's different from the document the font was created with
    /// </summary>
    public PageRenderer2 GetEncoding()
    {
        return this.encoding;
    }

    /// <summary>
    /// Sets a document used for later embedding/subsetting.
    /// </summary>
    public void SetEncoding(PageRenderer2 doc)
    {
        this.encoding = doc;
    }

    internal virtual void OnBeforeUnembed()
    {
    }

    internal virtual void OnAfterEmbed()
    {
    }

    /// <summary>
    /// Generates an aspose font embedding exception and stores it's error message.
    /// </summary>
    private void ReportEmbeddingError(string errorMessage)
    {
        // The message is always recorded, and throwing is optional. Callers return 0 after this
        // only when it did not throw.
        this.errorMessage = errorMessage;
        if (this.throwOnError)
        {
            throw new FontEmbeddingException(this.errorMessage);
        }
    }

    /// <summary>
    /// Gets a flag indicating whether the font embedding errors should be thrown.
    /// </summary>
    internal virtual bool ThrowsOnError()
    {
        return this.throwOnError;
    }

    /// <summary>
    /// Sets a flag indicating whether the font embedding errors should be thrown.
    /// </summary>
    internal virtual void SetThrowsOnError(bool value)
    {
        this.throwOnError = value;
    }

    /// <summary>
    /// Gets the message of the logged embedding error.
    /// </summary>
    internal virtual string GetErrorMessage()
    {
        return this.errorMessage;
    }

    /// <summary>
    /// Copies logging related properties from a font instance.
    /// </summary>
    internal virtual void CopyErrorStateFrom(IFontHost other)
    {
        // Error state is copied only from another FontResource. Any other host resets it to its
        // defaults.
        FontResource source = other as FontResource;

        if (source != null)
        {
            this.throwOnError = source.throwOnError;
            this.errorMessage = source.errorMessage;
            return;
        }

        this.ResetErrorState();
    }

    /// <summary>
    /// Initializes the logging related properties with default values.
    /// </summary>
    private void ResetErrorState()
    {
        this.errorMessage = string.Empty;
        this.throwOnError = false;
    }

    /// <summary>
    /// Saves a reference to aspose font being created over font resource.
    /// This reference is needed (and used) to associate the logged errors with the font.
    /// </summary>
    internal virtual void SetLibraryFont(Font font)
    {
        // Reassigning the same font is skipped, so an error flag set by hand is not overwritten
        // from the font options.
        if (this.libraryFont == font)
        {
            return; //no need to reassign the same reference
        }

        this.libraryFont = font;

        if (this.libraryFont != null)
        {
            this.throwOnError = font.FontOptions.NotifyAboutFontEmbeddingError;
        }
        else
        {
            this.ResetErrorState();
        }
    }

    /// <summary>
    /// This function create font data from font program and return it's byte array.
    /// </summary>
    /// <returns>font data</returns>
    private byte[] BuildFontData()
    {
        // Any exception while building is swallowed and null is returned. Callers treat null as
        // "cannot embed".
        try
        {
            // A composite font is serialised as a whole. Otherwise a sized table is re-saved from
            // the program, and anything else is copied as raw bytes from the first table.
            if (this.HasUnderline())
            {
                using (var stream = new System.IO.MemoryStream())
                {
                    this.GetCompositeFont().AsNode().Save(stream);
                    {
                        stream.Dispose();
                        // ToArray still returns the buffer after Dispose on a MemoryStream, so the
                        // data survives the early dispose.
                        byte[] ttfData = (stream.ToArray());
                        return ttfData;
                    }
                }
            }

            // This assumes the font has at least one table. An empty table array throws here and
            // the catch returns null.
            ResourceKey5 program = this.GetFontInfo().GetTables()[0];
            if (program is SizedEntry)
            {
                using (var stream = new System.IO.MemoryStream())
                {
                    this.GetMetrics().AsNode().Save(stream);
                    stream.Seek(0, System.IO.SeekOrigin.Begin);
                    return stream.ToArray();
                }
            }

            return CommonHelpers.ReadContentBytes(program);
        }
        catch
        {
        }

        return null;
    }

    protected void SetUsable(bool value)
    {
        this.isEmbedded = value;
    }

    /// <summary>
    /// Checks is font embedded correctly.
    /// </summary>
    /// <exception cref="FontEmbeddingException"></exception>
    protected void CheckLicense()
    {
        //If font program is embedded in correct way return.
        if (this.GetMetrics() is OpenTypeFont && ((OpenTypeFont)this.GetMetrics()).GetFallbackFont() != null)
        {
            this.isLicensed = true;
            return;
        }

        if (!this.IsEmbeddingAllowed())
        {
            this.isLicensed = false;
            this.ReportEmbeddingError(string.Format(StringDecoder2.GetString(1580287972), StringDecoder2.GetString(1581146770), this.GetPostScriptName()));
            return;
        }

        this.isLicensed = true;
    }

    internal virtual void UpdateUsable()
    {
        if (this.GetFontDescriptor() != null)
        {
            this.SetUsable(this.GetFontDescriptor().GetChildrenB() != null || this.GetFontDescriptor().GetChildrenC() != null || this.GetFontDescriptor().GetChildrenA() != null);
        }
        else
        {
            this.SetUsable(false);
        }
    }

    /// <summary>
    /// Gets a value indicating whether the embedded font has embedded font program.
    /// </summary>
    /// <value>
    /// <c>true</c> if [has embedded font]; otherwise, <c>false</c>.
    /// </value>
    public bool HasOverline()
    {
        if (this.GetFontDescriptor() != null)
        {
            if ((this.GetFontDescriptor().GetChildrenB() != null) || (this.GetFontDescriptor().GetChildrenC() != null) || (this.GetFontDescriptor().GetChildrenA() != null))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Determines whether font is char subset.
    /// </summary>
    internal bool GetLicenseAllowed()
    {
        if (!this.charSubset.HasValue)
        {
            this.InitCharSubset();
        }

        return this.charSubset.Value;
    }

    private void InitCharSubset()
    {
        // The subset state starts as "has an embedded font file", and the requested value starts
        // equal to it.
        this.charSubset = this.HasOverline();
        this.subsetRequested = this.charSubset.Value;
    }

    /// <summary>
    /// Forcibly sets the base font and whether the font program is embedded.
    /// </summary>
    /// <param name="baseFont">The base font.</param>
    /// <param name="isEmbedded">If set to true then embed the font program entirely.</param>
    internal virtual void ForceBaseFont(INamedValue baseFont, bool isEmbedded)
    {
        // subsetName is cleared before the name is set, so a later ResolveNames can re-parse a
        // tag. The forced embedding flag is applied after the rename.
        this.subsetName = null;
        this.SetFontName(baseFont); // virtual function call
        this.isEmbeddedCorrectly = isEmbedded;
    }

    /// <summary>
    /// Extract name of font and subset name from the base font.
    /// </summary>
    protected void ResolveNames()
    {
        // A base font of "ABCDEF+Arial" gives fontName "Arial" and subsetName "ABCDEF". With no
        // base font, both names are derived from an empty string.
        this.fontName = GetLayer() != null ? this.GetLayer().GetYuv().GetValue() : string.Empty;

        PdfElement.SplitPath(this.fontName, out this.fontName, out this.subsetName);

        // Embedded font has such abilities
        if (!string.IsNullOrEmpty(this.subsetName))
        {
            this.isEmbeddedCorrectly = true;
        }
    }

    /// <summary>
    /// Reset aminly all settings which associated with letter encoding on types PDF, e.g., font.
    /// </summary>
    internal void ResetFontFile()
    {
        this.fontProgram = null;
        this.font = null;
        this.substitution = null;
        this.ClearMetricCache();
    }

    /// <summary>
    /// Prepares font resources.
    /// </summary>
    private void EnsureFont()
    {
        InvalidOperationFailure exc = null;

        // Font resolution is lazy and runs once. Any path that sets font to null, such as
        // ResetFontFile or unembedding, makes the next call resolve again.
        if (this.font != null)
        {
            return;
        }

        // The base font name is preferred. The descriptor name is used only when it is empty and
        // the descriptor has a root entry.
        var name = this.GetPostScriptName();
        if (PdfUtility.IsEmptyString(name))
        {
            if (this.GetFontDescriptor() != null &&
                this.GetFontDescriptor().GetRoot() != null)
            {
                name = this.GetFontDescriptor().GetFontName();
            }
        }

        if (this.font == null)
        {
            bool hasFont = false;
            //Try to take font from font directory
            try
            {
                // Forced-embedding fonts and keyword-named base fonts that are not subset are
                // always served through a substitution. The font found by name is kept in
                // parsedFont for reporting and for GetBaseMetrics.
                if ((this.IsVerticalLayout() || ((this.GetLayer() != null) && KeywordTable2.IsKeyword(this.GetLayer().GetValue()))) && !this.IsSubset())
                {
                    this.parsedFont = FontCatalog.GetInstance().FindFont(this.GetLayer().GetValue(), true);
                    this.isValid = true;
                    if (this.substitution == null)
                    {
                        this.substitution = FontResolver8.GetSubstitutionForFont(this);
                    }

                    this.font = this.substitution.GetFont();
                    this.NotifySubstitution(this.parsedFont, this.font);
                }
                else if (this.GetFontDescriptor() != null)
                {
                    if (!this.IsSubset())
                    {
                        this.LoadByName(name);
                    }
                    else
                    {
                        try
                        {
                            this.LoadEmbeddedFont();
                        }
                        catch (InvalidOperationFailure ex)
                        {
                            exc = ex;
                        }
                        finally
                        {
                            // When the embedded program fails to load or yields nothing, the
                            // descriptor's root value is tried as a font name. The captured
                            // exception is kept so the finally block can decide whether to throw.
                            if(this.font == null)
                            {
                                //Maybe PDF contains Font resource with name reference to file and to substitution we can try file name.
                                if(this.GetFontDescriptor() != null && this.GetFontDescriptor().GetRoot() != null )
                                {
                                    this.font = FontCatalog.GetInstance().FindFont(this.GetFontDescriptor().GetRoot().ToString());
                                    if(this.font!=null)
                                    {
                                        this.isValid = true;
                                    }
                                }
                            }
                            else
                            {
                                this.isValid = true;
                                // Even a successfully loaded embedded font may be swapped for a
                                // substitute. The embedded one is then kept in parsedFont and the
                                // substitute becomes the active font.
                                FontSubstitution substitution = FontResolver8.TryCreateSubstitution(this.GetPostScriptName(), this.isEmbedded, this.font);
                                if(substitution != null)
                                {
                                    this.substitution = substitution;
                                    this.parsedFont = this.font;
                                    this.font = this.substitution.GetFont();
                                    this.NotifySubstitution(this.parsedFont, this.font);
                                }
                            }
                        }
                    }
                }
                else if (this.GetLayer() != null)
                {
                    this.font = FontCatalog.GetInstance().FindFont(this.GetPostScriptName());
                    if (this.font != null)
                    {
                        this.isValid = true;
                    }
                    else
                    {
                        // ResourceElement instances may legitimately have no resolvable font, so
                        // they return without marking hasFont or throwing.
                        if (this is ResourceElement)
                            return;
                    }
                }
                else
                {
                    if (this is ResourceElement)
                        return;

                    throw new InvalidOperationException(StringDecoder2.GetString(1581149546));
                }

                hasFont = true;
            }
            finally
            {
                try
                {
                    if (this.substitution == null)
                    {
                        FontSubstitution substitution = FontResolver8.FindSubstitution(name, this.IsSubset(), FontCatalog.GetInstance().IsSubstitutionAllowed());
                        if (substitution != null)
                        {
                            this.isValid = true;
                            this.substitution = substitution;
                            var backUp = this.font;
                            this.font = this.substitution.GetFont();

                            this.parsedFont = FontCatalog.GetInstance().FindFont(this.GetPostScriptName(), true);
                            this.NotifySubstitution(this.parsedFont != null ? this.parsedFont : backUp, this.font);
                        }
                    }

                    // A missing font is reported only when the embedded load actually failed. If
                    // no font was found and no load error happened, the method returns with font
                    // still null.
                    if (this.font == null && exc != null)
                    {
                        throw new FontNotFoundException(string.Format(StringDecoder2.GetString(1581149559), this.GetFontDescriptor().GetFontName()));
                    }
                }
                catch (FontNotFoundException fnfEx)
                {
                    // A FontNotFoundException is rethrown only when the try block finished
                    // normally. If the try threw first, that exception is swallowed here, and the
                    // original exception from the try keeps propagating instead.
                    if (hasFont)
                        throw fnfEx;
                }
            }
        }
    }

    /// <summary>
    /// Reset aminly all settings which associated with letter encoding on types PDF, e.g., font and prepare font resources
    /// </summary>
    internal void Reload()
    {
        // The font is reset and then resolved right away, so lookup or substitution errors surface
        // here instead of on the next use.
        this.ResetFontFile();
        this.EnsureFont();
    }

    /// <summary>
    /// Reset the cached font metrics.
    /// </summary>
    private void ClearMetricCache()
    {
        metricCache.Clear();
    }

    /// <summary>
    /// Loads the font from the font program embedded in the document.
    /// </summary>
    private void LoadEmbeddedFont()
    {
        string version;
        if (this.GetFontDescriptor().GetChildrenA() != null)
        {
            version = this.GetContainer().GetValue();
            // For these two subtypes the first font file is parsed as TrueType. Otherwise it is
            // read as a three-part program, with lengths read from the stream header. A missing
            // length stays 0.
            if (version == StringDecoder2.GetString(1580229009) || version == StringDecoder2.GetString(1580665631))
            {
                this.font = FontFile2.Load(new ResettableStreamSource(this.GetFontDescriptor().GetChildrenA().GetData()), FontFormat.TrueType);
            }
            else
            {
                int length1 = 0;
                int length2 = 0;
                int length3 = 0;
                if (this.GetFontDescriptor().GetChildrenA().GetData().GetHeader().ContainsKey(StringDecoder2.GetString(1580229068)))
                {
                    length1 = (int)this.GetFontDescriptor().GetChildrenA().GetData().GetHeader().GetChild(StringDecoder2.GetString(1580229068)).GetSm().Resolve();
                }

                if (this.GetFontDescriptor().GetChildrenA().GetData().GetHeader().ContainsKey(StringDecoder2.GetString(1580228645)))
                {
                    length2 = (int)this.GetFontDescriptor().GetChildrenA().GetData().GetHeader().GetChild(StringDecoder2.GetString(1580228645)).GetSm().Resolve();
                }

                if (this.GetFontDescriptor().GetChildrenA().GetData().GetHeader().ContainsKey(StringDecoder2.GetString(1580228667)))
                {
                    length3 = (int)this.GetFontDescriptor().GetChildrenA().GetData().GetHeader().GetChild(StringDecoder2.GetString(1580228667)).GetSm().Resolve();
                }

                this.font = new CellLocation(new ResettableStreamSource(this.GetFontDescriptor().GetChildrenA().GetData()), length1, length2, length3);
            }

            return;
        }

        if (this.GetFontDescriptor().GetChildrenB() != null)
        {
            this.font = FontFile2.Load(new ResettableStreamSource(this.GetFontDescriptor().GetChildrenB().GetData()), FontFormat.TrueType);
            return;
        }

        if (this.GetFontDescriptor().GetChildrenC() != null)
        {
            IStreamObject timeType = ((INamedValueMap)this.GetFontDescriptor().GetChildrenC())[StringDecoder2.GetString(1580230355)];
            if (timeType != null)
            {
                try
                {
                    version = timeType.ToString();
                    // The subtype entry of the third font file picks the parser. If parsing
                    // throws, loading falls back to TrueType, and a failure there propagates.
                    if ((version == StringDecoder2.GetString(1581149645)) || (version == StringDecoder2.GetString(1581146281)))
                    {
                        this.font = new FontFile2(FontFormat.CompactFontFormat, new ResettableStreamSource(this.GetFontDescriptor().GetChildrenC().GetData()));
                    }
                    else if (version == StringDecoder2.GetString(1581146293))
                    {
                        this.font = new FontRequest(this.GetExportMode(), new ResettableStreamSource(this.GetFontDescriptor().GetChildrenC().GetData()));
                    }
                    else
                    {
                        this.font = FontFile2.Load(new ResettableStreamSource(this.GetFontDescriptor().GetChildrenC().GetData()), FontFormat.TrueType);
                    }
                }
                catch
                {
                    this.font = FontFile2.Load(new ResettableStreamSource(this.GetFontDescriptor().GetChildrenC().GetData()), FontFormat.TrueType);
                }
            }
        }
    }

    /// <summary>
    /// Gets the export mode of the font.
    /// </summary>
    private ExportMode GetExportMode()
    {
        // TextMeasurer7 and AnnotationEntryWriter always use custom export. Wrapper and Type 3
        // fonts use two-byte identity only with a GlyphMapper3 layout.
        if (this is TextMeasurer7 || this is AnnotationEntryWriter)
        {
            return ExportMode.Custom;
        }

        if (this is PdfFontWrapper || this is FontFile)
        {
            if (this.GetTextLayout() is GlyphMapper3)
            {
                return ExportMode.Identity;
            }

            return ExportMode.OneByteIdentity;
        }

        return ExportMode.Identity;
    }

    /// <summary>
    /// Looks the font up by name or falls back to the no substitution.
    /// </summary>
    /// <param name="name">The name.</param>
    private void LoadByName(string name)
    {
        // A font found by name is valid. If none is found, the font is marked invalid but still
        // gets a substitute so that it can be measured.
        this.font = FontCatalog.GetInstance().FindFont(name);

        if (this.font != null)
        {
            this.ApplySubstitution();
        }
        else
        {
            this.isValid = false; //Font can't not have Glyphs.
            this.substitution = FontResolver8.GetSubstitutionForFont(this);
            this.font = this.substitution.GetFont();
            this.parsedFont = null;
        }
    }

    protected void ApplySubstitution()
    {
        // Only TextMeasurer7 fonts that are not Type 1 get an explicit substitution record naming
        // the original and the actual family.
        if ((this is TextMeasurer7) && (this.font.GetFormat() != FontFormat.Type1))
        {
            this.substitution = new SimpleFontSubstitution(this.GetPostScriptName(), this.font.GetFamilyName(), false);
            this.substitution.SetFont(this.font);
        }

        this.isValid = true;
    }

    /// <summary>
    /// Creates a substitute program.
    /// </summary>
    private void CreateSubstituteProgram()
    {
        // Only fonts that have an embedded file are recovered. Otherwise fontProgram stays null.
        if (!this.isEmbedded)
        {
            return;
        }

        if (this.GetFontDescriptor().GetChildrenB() != null)
        {
            try
            {
                StreamSource2 pdfFont;
                // With no tables, the font collection is read straight from the descriptor stream.
                // Otherwise the existing source is rewound to position 0 so parsing starts at the
                // beginning.
                if (this.font.GetTables().Length == 0)
                {
                    pdfFont = new ResettableStreamSource(this.GetFontDescriptor().GetChildrenB().GetData());
                }
                else
                {
                    pdfFont = this.font.GetTables()[0].GetSource();
                    pdfFont.OpenStream().Position = 0;
                }

                FontArchive ttFonts = new FontArchive(pdfFont);
                var fonts = ttFonts.GetFonts();
                if (fonts.Length > 0)
                {
                    // Only the first font in the collection is used. An empty collection, or any
                    // exception, falls through to the next attempt.
                    this.fontProgram = PdfElement.FromSource(fonts[0]);
                    return;
                }
            } catch(Exception)
            {
            }
        }

        try
        {
            // The third font file is preferred over the first, and both are loaded as TrueType. If
            // neither exists, or loading throws, the substitute is used.
            var fontFile = this.GetFontDescriptor().GetChildrenC() != null ? this.GetFontDescriptor().GetChildrenC() : this.GetFontDescriptor().GetChildrenA();
            if (fontFile != null)
            {
                var pdfFont = new ResettableStreamSource(fontFile.GetData());
                this.font = FontFile2.Load(pdfFont, FontFormat.TrueType);
                this.fontProgram = PdfElement.FromSource(this.font);
            }
            else 
            {
                this.FallbackToSubstitute();
                return;
            }

            this.ClearMetricCache();
        }
        catch
        {
            this.FallbackToSubstitute();
        }
    }

    /// <summary>
    /// Marks the font invalid and replaces both the font and the program with the substitute.
    /// parsedFont is cleared so GetBaseMetrics yields nothing.
    /// </summary>
    private void FallbackToSubstitute()
    {
        //Fallback to no substitution.
        this.isValid = false;
        this.substitution = FontResolver8.GetSubstitutionForFont(this);
        this.font = this.substitution.GetFont();
        this.parsedFont = null;

        //Fallback to the substitute program.
        this.fontProgram = PdfObjectFactory.LoadFontFromCache(this.GetResolvedSettings(), this.font);
        this.ClearMetricCache();
    }

    private void NotifySubstitution(FontFile2 substituteFont, FontFile2 currentFont)
    {
        if (this.GetOwner().GetOwnerDocument() != null && this.GetOwner().GetOwnerDocument().GetSubstitutionHandler() != null)
        {
            this.GetOwner().GetOwnerDocument().GetSubstitutionHandler().OnFontSubstituted(substituteFont, currentFont);
        }
    }

    /// <summary>
    /// Checks whether the font license allows embedding.
    /// </summary>
    private bool IsEmbeddingAllowed()
    {
        // Embedding is allowed when the check is suppressed on this font, when the provider allows
        // it, or when the owning document disables licence verification.
        bool flag = this.licenseCheckSuppressed || ProviderSelector2.Select(this).IsAllowed();
        if (!flag && this.GetOwner().GetOwnerDocument() != null && this.GetOwner().GetOwnerDocument().DisableFontLicenseVerifications)
        {
            flag = true;
        }

        return flag;
    }

    protected internal virtual void SuppressLicenseCheck() { this.licenseCheckSuppressed = true; }
    protected internal virtual void RestoreLicenseCheck() { this.licenseCheckSuppressed = false; }

    protected internal virtual void SetDescriptorAndStore(IDocumentElement ff)
    {
        this.GetResourceDict().SetChild(StringDecoder2.GetString(1580228935), (IStreamObject)ff);
        this.CachedDescriptor = ff;
    }

    /// <summary>
    /// Replaces the font program with the specified substitute font.
    /// </summary>
    /// <param name="substituteFont">The substitute font.</param>
    /// <param name="toUnicodeMap">The new base font name.</param>
    internal virtual void ReplaceProgram(FontFile2 substituteFont, INamedValue toUnicodeMap)
    {
        if (substituteFont == null)
        {
            return;
        }

        // A tagged font is first recovered to an untagged full font. Otherwise only the cached
        // program is dropped before the substitute is installed.
        if (this.IsSymbolic())
        {
            this.RecoverAsOpenType();
        }
        else
        {
            this.ResetFontFile();
        }

        this.font = substituteFont;
        this.ApplySubstitution();
        this.SetFontName(toUnicodeMap);

        if (this.GetFontDescriptor() != null)
        {
            this.GetFontDescriptor().SetParent(toUnicodeMap);
        }

        // Names are re-parsed last, after the base font and descriptor parent hold the new name.
        this.ResolveNames();
    }
}
