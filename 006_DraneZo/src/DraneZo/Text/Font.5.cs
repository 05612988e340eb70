/*
 * Wraps a font used in a document and reports its name, embedding and subsetting state and string
 * widths. A Font is built either from a font face object, or from a document node and font program
 * through Initialize. Until Initialize finishes, the IsEmbedded and IsSubset setters only store
 * flags. Afterwards, when the font is accessible, they forward the change to the font program and
 * read the resulting state back from it, then raise the font-changed event. MeasureString and Save
 * draw on the program first or on the face object, whichever is present.
 */
namespace DraneZo.Text
{
    public sealed class Font
    {
        private string fontName;

        private bool isEmbedded;

        private bool isSubset;

        private bool isAccessible;

        private bool isInitialized;

        private string subsetTag;

        private INodeBase documentNode;

        private System.EventHandler fontChanged;

        private FontOptionsSettings fontOptions;

        private IElementStyle2 fontProgram;

        private IFontFace2 fontObject;

        /// <summary>
        /// Fonts registered through this path start out embedded and subset unless the face is a
        /// StandardFontFace. IsEmbedded is assigned before IsSubset, and the IsSubset setter itself
        /// sets IsEmbedded again when subset is true.
        /// </summary>
        internal Font(IFontFace2 fmData, bool registerNewFont = true)
        {
            SetFontObject(fmData);
            fontName = GetFontObject().GetFullName();
            isAccessible = true;
            if (registerNewFont && !(fmData is StandardFontFace))
            {
                IsEmbedded = true;
                IsSubset = true;
            }
        }

        internal Font(INodeBase doc, IElementStyle2 pdFont)
        {
            Initialize(doc, pdFont);
        }

        /// <summary>
        /// Lock-free subscribe: it builds the combined delegate and swaps it in only if the field
        /// still holds the value it started from, and retries otherwise, so concurrent add or
        /// remove calls cannot lose a handler.
        /// </summary>
        internal void AddFontChangedHandler(System.EventHandler value)
        {
            System.EventHandler eventHandler = fontChanged;
            System.EventHandler value2;
            do
            {
                value2 = eventHandler;
                System.EventHandler value3 = (System.EventHandler)System.Delegate.Combine(value2, value);
                eventHandler = System.Threading.Interlocked.CompareExchange(ref fontChanged, value3, value2);
            }
            while ((object)eventHandler != value2);
        }

        /// <summary>
        /// Same compare-and-retry loop as AddFontChangedHandler, using Delegate.Remove to
        /// unsubscribe.
        /// </summary>
        internal void RemoveFontChangedHandler(System.EventHandler value)
        {
            System.EventHandler eventHandler = fontChanged;
            System.EventHandler value2;
            do
            {
                value2 = eventHandler;
                System.EventHandler value3 = (System.EventHandler)System.Delegate.Remove(value2, value);
                eventHandler = System.Threading.Interlocked.CompareExchange(ref fontChanged, value3, value2);
            }
            while ((object)eventHandler != value2);
        }

        internal IElementStyle2 GetFontProgram()
        {
            return fontProgram;
        }

        internal void SetFontProgram(IElementStyle2 value)
        {
            fontProgram = value;
        }

        internal IFontFace2 GetFontObject()
        {
            return fontObject;
        }

        internal void SetFontObject(IFontFace2 value)
        {
            fontObject = value;
        }

        public string FontName
        {
            get
            {
                return fontName;
            }
        }

        /// <summary>
        /// Falls back to the stored name when there is no program, when the program's GetClear
        /// returns null, or when the name already counts as decoded. Otherwise it formats the
        /// program's tag through a ContentStream2.
        /// </summary>
        public string DecodedFontName
        {
            get
            {
                IElementStyle2 program = GetCurrentProgram();
                if (program == null || program.GetClear() == null)
                {
                    return fontName;
                }
                if (FontNameDecoder.IsDecoded(fontName))
                {
                    return fontName;
                }
                ContentStream2 textNode = new ContentStream2(program, program.GetClear().GetNamedItem().GetTag(), false);
                return program.Format(textNode);
            }
        }

        /// <summary>
        /// Returns an empty string, not null, when no program or clear entry is available.
        /// </summary>
        public string BaseFont
        {
            get
            {
                IElementStyle2 program = GetCurrentProgram();
                if (program == null || program.GetClear() == null)
                {
                    return string.Empty;
                }
                return program.GetClear().GetNamedItem().GetTag();
            }
        }

        public string GetLastFontEmbeddingError()
        {
            if (GetFontProgram() != null)
            {
                return ((FontProgramRecord)GetFontProgram()).GetLastEmbeddingError();
            }
            return string.Empty;
        }

        /// <summary>
        /// Setting false clears IsSubset first, so a font is never left subset but not embedded.
        /// When the font is initialized and accessible, the stored value is what the program
        /// reports after SetBlock, not necessarily the requested value. When embedding is
        /// restricted, a request to embed returns early without changing state or raising the
        /// event.
        /// </summary>
        public bool IsEmbedded
        {
            get
            {
                return isEmbedded;
            }
            set
            {
                if (!value)
                {
                    IsSubset = false;
                }
                if (isInitialized && isAccessible)
                {
                    if (value && IsEmbeddingRestricted())
                    {
                        return;
                    }
                    GetFontProgram().SetBlock(value);
                    isEmbedded = GetFontProgram().IsBlock();
                }
                else
                {
                    isEmbedded = value;
                }
                System.EventHandler handler = fontChanged;
                if (handler != null)
                {
                    handler(this, System.EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// After initialization, for an accessible program that is not fixed, the getter reads the
        /// state from the program, and the setter calls Reset to subset or Refresh to stop
        /// subsetting. It then copies both flags back and raises the event itself. Whenever the
        /// result is subset, a fixed program is first replaced with one loaded from the system font
        /// matching FontName, and IsEmbedded is then forced to true.
        /// </summary>
        public bool IsSubset
        {
            get
            {
                if (isInitialized && isAccessible && !GetFontProgram().IsFixed())
                {
                    return GetFontProgram().IsAbsolute();
                }
                return isSubset;
            }
            set
            {
                if (isInitialized && isAccessible && !GetFontProgram().IsFixed())
                {
                    if (value && IsEmbeddingRestricted())
                    {
                        return;
                    }
                    if (value)
                    {
                        GetFontProgram().Reset();
                    }
                    else
                    {
                        GetFontProgram().Refresh();
                    }
                    isSubset = GetFontProgram().IsAbsolute();
                    isEmbedded = GetFontProgram().IsBlock();
                    System.EventHandler handler = fontChanged;
                    if (handler != null)
                    {
                        handler(this, System.EventArgs.Empty);
                    }
                }
                else
                {
                    isSubset = value;
                }
                if (IsSubset)
                {
                    if (GetFontProgram() != null && GetFontProgram().IsFixed())
                    {
                        (GetFontProgram() as FontProgramRecord).ReplaceProgram(FontLoader.CreateProgram(FontLoader.LoadFont(FontProgramRecord.FindSystemFont(FontName))));
                    }
                    IsEmbedded = true;
                }
            }
        }

        public bool IsAccessible
        {
            get
            {
                return isAccessible;
            }
        }

        public IFontOptions FontOptions
        {
            get
            {
                return GetFontOptions();
            }
        }

        internal IElementStyle2 GetCurrentProgram()
        {
            return GetFontProgram();
        }

        /// <summary>
        /// Prefers the font's own face object and falls back to the program's margin face. It
        /// returns null when neither exists, which Save does not check for.
        /// </summary>
        internal IFontFace2 GetEffectiveFontObject()
        {
            if (GetFontObject() != null)
            {
                return GetFontObject();
            }
            if (GetFontProgram() != null && GetFontProgram().GetMargin() != null)
            {
                return GetFontProgram().GetMargin();
            }
            return null;
        }

        internal string GetDisplayName()
        {
            if (GetFontProgram() == null)
            {
                return FontName;
            }
            return GetFontProgram().GetFontName();
        }

        /// <summary>
        /// Resets all state, then derives the name from the program. If GetColor returns null or
        /// empty, the name comes from the inset face (when the program is floating and has one) or
        /// else from the padding face. For a subset font the name is split into its base part and a
        /// tag, and the tag is then replaced by the program's own subset tag. isInitialized is set
        /// last, so the property setters store plain flags until setup completes.
        /// </summary>
        internal void Initialize(INodeBase doc, IElementStyle2 pdFont)
        {
            isEmbedded = false;
            isAccessible = false;
            isInitialized = false;
            isSubset = false;
            documentNode = doc;
            SetFontProgram(pdFont);
            if (pdFont.GetBorder() != null)
            {
                isEmbedded = pdFont.IsBlock();
            }
            fontName = pdFont.GetColor();
            if (fontName == null || fontName == string.Empty)
            {
                if (pdFont.GetPadding() != null)
                {
                    if (pdFont.IsFloating() && pdFont.GetInset() != null)
                    {
                        fontName = pdFont.GetInset().GetFullName();
                    }
                    else
                    {
                        fontName = pdFont.GetPadding().GetFullName();
                    }
                }
            }
            isSubset = pdFont.IsAbsolute();
            if (isSubset)
            {
                EventArgsA.SplitSubsetName(fontName, out fontName, out subsetTag);
                subsetTag = pdFont.GetSubsetTag();
            }
            isAccessible = pdFont.IsAvailable();
            // Reading FontOptions here creates the options object, whose default enables
            // notification, so the owner is normally registered with the program.
            if (FontOptions.NotifyAboutFontEmbeddingError)
            {
                ((FontProgramRecord)pdFont).SetOwnerFont(this);
            }
            isInitialized = true;
        }

        /// <summary>
        /// MemberwiseClone is shallow: the copy shares the program, face object, event subscribers
        /// and options object. That options object still refers to the original Font as its owner.
        /// </summary>
        internal Font Clone()
        {
            return (Font)MemberwiseClone();
        }

        private FontOptionsSettings GetFontOptions()
        {
            if (fontOptions == null)
            {
                fontOptions = new FontOptionsSettings(this);
            }
            return fontOptions;
        }

        /// <summary>
        /// Writes the raw bytes of the first stream in the effective face's outline to the target
        /// stream.
        /// </summary>
        public void Save(System.IO.Stream stream)
        {
            byte[] array = StreamCopier.ReadAll(GetEffectiveFontObject().GetOutline().GetStreams()[0]);
            stream.Write(array, 0, array.Length);
        }

        /// <summary>
        /// Uses the program's Evaluate when a program exists and returns 0 when there is neither a
        /// program nor a face. For a composite face with a width table, each glyph width is scaled
        /// to a 1000-unit em and summed, then multiplied by fontSize/1000. For example, with 1000
        /// units per em, widths 500 and 600 at size 12 give 1100 × 12 / 1000 = 13.2. Characters
        /// without a glyph add nothing.
        /// </summary>
        public double MeasureString(string str, float fontSize)
        {
            if (GetCurrentProgram() != null)
            {
                return GetCurrentProgram().Evaluate(str, fontSize);
            }
            if (GetFontObject() == null)
            {
                return 0.0;
            }
            double num = 0.0;
            if (GetFontObject() is CompositeFont)
            {
                if (((CompositeFont)GetFontObject()).GetDescendantFont().GetWidthTable() != null)
                {
                    for (int i = 0; i < str.Length; i++)
                    {
                        GlyphInfo glyph = GetFontObject().GetFeatures().GetGlyph(str[i]);
                        if (glyph != null)
                        {
                            double num2 = GetFontObject().GetMetrics().GetGlyphWidth(glyph);
                            // A width is clamped to one em only when it exceeds both 2048 and
                            // twice the units per em. With 1000 units per em, a width of 3000
                            // becomes 1000, while 1500 is kept.
                            if (num2 > 2048.0 && num2 > (double)(GetFontObject().GetMetrics().GetUnitsPerEm() * 2u))
                            {
                                num2 = GetFontObject().GetMetrics().GetUnitsPerEm();
                            }
                            num += num2 / (double)GetFontObject().GetMetrics().GetUnitsPerEm() * 1000.0;
                        }
                    }
                    return num * fontSize / 1000.0;
                }
            }
            return GetFontObject().GetMetrics().MeasureString(str, fontSize);
        }

        /// <summary>
        /// Embedding counts as restricted only when there is a document node and its header version
        /// equals the string table entry. With no document node, embedding is never restricted.
        /// </summary>
        private bool IsEmbeddingRestricted()
        {
            if (documentNode == null)
            {
                return false;
            }
            if (!documentNode.GetStyle().GetHeader().Version.Equals(StringTable.Get(516433702)))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Per-font options, created lazily by GetFontOptions. Changing the notification flag is
        /// passed straight to the owner's program when one exists.
        /// </summary>
        private sealed class FontOptionsSettings : IFontOptions
        {
            private readonly Font owner;

            private bool notifyAboutFontEmbeddingError = true;

            public FontOptionsSettings(Font owner)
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
                    notifyAboutFontEmbeddingError = value;
                    if (owner.GetFontProgram() != null)
                    {
                        ((FontProgramRecord)owner.GetFontProgram()).SetNotifyAboutEmbeddingError(value);
                    }
                }
            }
        }
    }
}
