/*
 * Wraps a font in one of two forms: a model (IDocumentNode3) passed to the first constructor, or a
 * page element program passed with its page to the second constructor, which calls Initialize.
 * Initialize reads name, embedded, subset and accessible state from the program and then sets
 * _isEmbededInMemory. After that, the IsEmbedded and IsSubset setters write through to an
 * accessible program and re-read its state instead of only storing flags. The IsEmbedded setter,
 * which IsSubset also calls whenever subsetting ends up on, raises the handlers registered with
 * AddChangeHandler. MeasureString and DecodedFontName consult the program first, while Save goes
 * through GetEffectiveModel, which prefers the model.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

namespace DraneZo.Text
{
    public sealed class Font
    {
        private string _fontName;
        private bool _isEmbedded = false;
        private bool _isSubset = false;
        private bool _isAccessible = false;        
        private bool _isEmbededInMemory = false;
        private string _fontRealName;
        private IDocumentNode _page;
        /// <summary>
        /// When withEncoding is true and the model is not a StandardFont, the font starts flagged
        /// embedded and subset; _isEmbededInMemory is still false here, so both setters only store
        /// the flags.
        /// </summary>
        internal Font(IDocumentNode3 font, bool withEncoding = true)
        {
            SetModel(font);
            _fontName = GetModel().GetTitle();
            _isAccessible = true;
            if (withEncoding && !(font is StandardFont))
            {
                IsEmbedded = true;
                IsSubset = true;
            }
        }

        /// <summary>
        /// Builds the font from a page element program; Initialize reads all state from it.
        /// </summary>
        internal Font(IDocumentNode page, IPageElement font)
        {
            Initialize(page, font);
        }        

        private EventHandler _stateChanged;
        /// <summary>
        /// Lock-free add: it combines the handler with a snapshot of the current delegate and
        /// retries if another thread replaced _stateChanged between the read and CompareExchange,
        /// so concurrent adds are not lost.
        /// </summary>
        internal void AddChangeHandler(EventHandler eventHandler)
        {
            EventHandler wasStateChanged;
            EventHandler newStateChanged;
            do
            {
                wasStateChanged = _stateChanged;
                newStateChanged = (EventHandler) Delegate.Combine(wasStateChanged, eventHandler);
            } while (Interlocked.CompareExchange(ref _stateChanged, newStateChanged, wasStateChanged) !=
                     wasStateChanged);
        }
        /// <summary>
        /// Same retry loop as AddChangeHandler but with Delegate.Remove; removing a handler that
        /// was never added leaves the delegate unchanged.
        /// </summary>
        internal void RemoveChangeHandler(EventHandler eventHandler)
        {
            EventHandler wasStateChanged;
            EventHandler newStateChanged;
            do
            {
                wasStateChanged = _stateChanged;
                newStateChanged = (EventHandler) Delegate.Remove(wasStateChanged, eventHandler);
            } while (Interlocked.CompareExchange(ref _stateChanged, newStateChanged, wasStateChanged) !=
                     wasStateChanged);
        }
        private IPageElement _paaFont;
        internal IPageElement GetProgram()
        {
            return _paaFont;
        }
        internal void SetProgram(IPageElement value)
        {
            _paaFont = value;
        }
        private IDocumentNode3 _font;
        internal IDocumentNode3 GetModel()
        {
            return _font;
        }
        internal void SetModel(IDocumentNode3 value)
        {
            _font = value; 
        }


        /// <summary>
        /// Gets the font name.
        /// </summary>
        public string FontName
        {
            get { return _fontName; }
        }

        /// <summary>
        /// Gets the decoded font name.
        /// </summary>
        public string DecodedFontName
        {
            get
            {
                var subFont = GetProgramValue();
                // Falls back to the stored name when there is no program or descriptor, or when
                // the name is a standard one; otherwise the program formats an entry built from
                // the descriptor's annotation name.
                if (subFont == null || subFont.GetDescriptor() == null)
                    return _fontName;
                if (FontNameHelper.IsStandardName(_fontName))
                    return _fontName;
                var fontBaseEncodingTable = new ElementIdEntry(subFont, subFont.GetDescriptor().GetAnnotations().GetName(), false);
                return subFont.FormatValue(fontBaseEncodingTable);
            }
        }


        /// <summary>
        /// Gets the name of the base font.
        /// </summary>
        public string BaseFont
        {
            get
            {
                var subFont = GetProgramValue();
                if (subFont == null || subFont.GetDescriptor() == null)
                    return String.Empty;

                return subFont.GetDescriptor().GetAnnotations().GetName();
            }
        }


        /// <summary>
        /// Gets last font embedding error. If no errots where reported or font is of another type
        /// then empty string will be returned.
        /// </summary>
        public string GetLastFontEmbeddingError()
        {
            if(GetProgram() != null)
                return ((EmbeddableFont)GetProgram()).GetLastEmbeddingError();
            return string.Empty;
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is embedded.
        /// </summary>
        /// <value>
        ///    <c>true</c> if this instance is embedded; otherwise, <c>false</c>.
        /// </value>
        public bool IsEmbedded
        {
            get { return _isEmbedded; }
            set
            {
                // Turning embedding off also turns subsetting off, before the embedded state
                // itself changes.
                if (!value) IsSubset = false;
                // Once Initialize has run on an accessible font, the value is written to the
                // program and _isEmbedded takes whatever the program reports back, so it can
                // differ from value; a request to embed is dropped, without raising handlers, when
                // IsOpenTypeFontAndFontBuilderTransition is true.
                if (_isEmbededInMemory && _isAccessible)
                {
                    if (value && IsOpenTypeFontAndFontBuilderTransition())
                        return;
                    GetProgram().SetDisabled(value);
                    _isEmbedded = GetProgram().IsDisabled();
                }
                else
                    _isEmbedded = value;
                // Copying the delegate to a local first means a concurrent RemoveChangeHandler
                // cannot null it between the check and the call.
                var stateChanged = _stateChanged;
                if (stateChanged != null)
                    stateChanged(this, EventArgs.Empty);
            }
        }
        /// <summary>
        /// Gets or sets a value indicating whether this instance is subset.
        /// </summary>
        /// <value>
        ///    <c>true</c> if this instance is subset; otherwise, <c>false</c>.
        /// </value>
        public bool IsSubset
        {
            get
            {
                // Outside write-through mode, or when the program is editable, the stored flag is
                // the answer; otherwise the program's checked state is.
                if (!_isEmbededInMemory || !_isAccessible || GetProgram().IsEditable())
                    return _isSubset;
                return GetProgram().IsChecked();
            }
            set
            {
                // Write-through: Invalidate turns subsetting on and Relayout turns it off; then
                // both flags are re-read from the program and handlers are raised.
                if (_isEmbededInMemory && _isAccessible && !GetProgram().IsEditable())
                {
                    if (value && IsOpenTypeFontAndFontBuilderTransition())
                        return;
                    if (value)
                        GetProgram().Invalidate();
                    else
                        GetProgram().Relayout();
                    _isSubset = GetProgram().IsChecked();
                    _isEmbedded = GetProgram().IsDisabled();
                    var stateChanged = _stateChanged;
                    if (stateChanged != null)
                        stateChanged(this, EventArgs.Empty);
                }
                else
                    _isSubset = value;
                // Reads the getter rather than value, so in write-through mode this follows the
                // program's actual result; an editable program gets a base font name built by
                // BuildSubsetName from FontName, and the font is also marked embedded.
                if (IsSubset)
                {
                    if (GetProgram() != null && GetProgram().IsEditable())
                        (GetProgram() as EmbeddableFont).SetBaseFontName(PdfObjectFactory.CreateName(
                            PdfObjectFactory.CreateString(EmbeddableFont.BuildSubsetName(FontName))));
                    IsEmbedded = true;
                }
            }
        }

        /// <summary>
        /// Indicates whether the font is accessible.
        /// </summary>
        public bool IsAccessible
        {
            get { return _isAccessible; }
        }
        /// <summary>
        /// Gets available options for this font.
        /// </summary>
        public IFontOptions FontOptions
        {
            get
            {
                return GetFontOptions();
            }
        }

        internal IPageElement GetProgramValue()
        {
            return GetProgram();
        }
        /// <summary>
        /// Returns the model if set, else the program's GetBorderLeft result, else null; Save calls
        /// GetLocation on the result, so it needs a non-null one.
        /// </summary>
        internal IDocumentNode3 GetEffectiveModel()
        {

            if (GetModel() != null)
                return GetModel();
            if (GetProgram() != null && GetProgram().GetBorderLeft() != null)
                return GetProgram().GetBorderLeft();
            return null;
        }
        internal string GetEffectiveName()
        {
            return GetProgram() == null ? FontName : GetProgram().GetClassName();
        }
        #region internal helper methods
        /// <summary>
        /// Resets all four flags, so calling it on an existing Font, as FontAbsorber does right
        /// after the model constructor, replaces the earlier state while the model set by that
        /// constructor stays in place.
        /// </summary>
        internal void Initialize(IDocumentNode page, IPageElement font)
        {
            _isEmbedded = _isAccessible = _isEmbededInMemory = _isSubset = false;
            _page = page;
            SetProgram(font);
            if (font.GetStyleSheet() != null)
                _isEmbedded = font.IsDisabled();
            _fontName = font.GetTagName();
            // With an empty tag name, the name comes from the border color's title when the
            // element is focusable and has one, else from the border style's title; if there is no
            // border style the name stays null or empty.
            if (_fontName == null || _fontName == string.Empty)
            {
                if (font.GetBorderStyle() != null)
                {
                    if (font.IsFocusable() && font.GetBorderColor() != null)
                        _fontName = font.GetBorderColor().GetTitle();
                    else
                        _fontName = font.GetBorderStyle().GetTitle();
                }

            }
            _isSubset = font.IsChecked();
            // Split writes two parts of the full name into _fontName and _fontRealName; the second
            // part is then overwritten by the program's GetRealName.
            if (_isSubset)
            {
                SubsetNameParser.Split(_fontName, out _fontName, out _fontRealName);
                _fontRealName = font.GetRealName();
            }
            _isAccessible = font.IsBlock();
            // Reading FontOptions creates the adapter if needed, and a new adapter's flag starts
            // true; the cast requires the program to be an EmbeddableFont.
            if (FontOptions.NotifyAboutFontEmbeddingError)
                ((EmbeddableFont)font).RegisterErrorListener(this);
            // Set last: from here on the IsEmbedded and IsSubset setters write through to the
            // program.
            _isEmbededInMemory = true;
        }

        /// <summary>
        /// MemberwiseClone is shallow: the copy shares the program, model and page, keeps the
        /// current handler list, and shares any cached FontOptionsAdapter, which still points at
        /// the original Font.
        /// </summary>
        internal Font Clone()
        {
            var font = (Font) MemberwiseClone();
            return font;
        }
        private FontOptionsAdapter _fontOptions;
        private FontOptionsAdapter GetFontOptions()
        {
            if (_fontOptions == null)
                _fontOptions = new FontOptionsAdapter(this);
            return _fontOptions;
        }


        #endregion

        /// <summary>
        /// Saves font to stream
        /// </summary>
        /// <param name="stream">Target stream</param>
        public void Save(Stream stream)
        {
            // Writes the bytes of the first font file listed under the effective model's location,
            // leaving the stream position just after them.
            var fontData = AnnotationFactory.GetBytes(GetEffectiveModel().GetLocation().GetFontFiles()[0]);
            stream.Write(fontData, 0, fontData.Length);
        }

        /// <summary>
        /// Measures string
        /// </summary>
        /// <param name="str">String</param>
        /// <param name="fontSize">Font size</param>
        /// <returns>String length</returns>
        public double MeasureString(string str, float fontSize)
        {
            // A program does the measuring when there is one; a TrueType model with a horizontal
            // metrics table is measured glyph by glyph here, any other model by its owner, and
            // with neither the width is 0.
            if (GetProgram() != null)
                return GetProgram().ReadNumber(str, fontSize);

            if (GetModel() != null)
            {
                double retValue = 0.0;
                if (GetModel() is TrueTypeFont)
                {
                    if (((TrueTypeFont)GetModel()).GetTables().GetHorizontalMetrics() != null)
                    {
                        for (int idx = 0; idx < str.Length; idx++)
                        {
                            var glyph = GetModel().GetBody().GetGlyph(str[idx]);
                            if (glyph != null)
                            {
                                double width = GetModel().GetOwner().GetGlyphWidth(glyph);
                                // Widths above both 2048 and twice unitsPerEm are clamped to one
                                // em; with unitsPerEm 1000, a width of 2500 exceeds 2048 and 2000
                                // and becomes 1000, while 1900 is kept.
                                if (width > 2048 && width > GetModel().GetOwner().GetUnitsPerEm() * 2)
                                {
                                    width = GetModel().GetOwner().GetUnitsPerEm();
                                }
                                // Each width is scaled to thousandths of an em and the sum is
                                // scaled by fontSize; with unitsPerEm 2048, two glyphs of width
                                // 1024 give 500 + 500 = 1000, and at fontSize 12 the result is
                                // 1000 * 12 / 1000 = 12. Characters with no glyph add nothing.
                                retValue += width / GetModel().GetOwner().GetUnitsPerEm() * 1000;
                            }
                        }
                        return retValue * fontSize / 1000;
                    }
                    else
                        return GetModel().GetOwner().MeasureString(str, fontSize);
                }
                else return GetModel().GetOwner().MeasureString(str, fontSize);
            }
            return 0.0;
        }

        /// <summary>
        /// True only when there is a page and the document's Version equals one particular
        /// StringTable string; the setters then ignore requests to turn embedding or subsetting on.
        /// </summary>
        private bool IsOpenTypeFontAndFontBuilderTransition()
        {
            if (_page == null)
                return false;
            if (!_page.GetContainer().GetDocument().Version.Equals(StringTable.GetString(1814456484)))
                return false;
            return true;
        }

        /// <summary>
        /// Represents interface for font specific options.
        /// </summary>
        private sealed class FontOptionsAdapter : IFontOptions
        {
            /// <summary>
            /// Kept so the setter can forward the flag to the font's program.
            /// </summary>
            private readonly Font _font;
            private bool _notifyAboutFontEmbeddingError = true;

            public FontOptionsAdapter(Font font)
            {
                _font = font;
            }

            /// <summary>
            /// Gets or sets a value indicating whether exception should be thrown in case font embedding problems are encountered.
            /// </summary>
            public bool NotifyAboutFontEmbeddingError
            {
                get { return _notifyAboutFontEmbeddingError; }
                set
                {
                    // The flag is always stored here; it reaches the program only when one exists,
                    // and the cast requires that program to be an EmbeddableFont.
                    _notifyAboutFontEmbeddingError = value;
                    if (_font.GetProgram() != null)
                        ((EmbeddableFont)_font.GetProgram()).SetNotifyAboutEmbeddingError(value);
                }
            }
        }
    }
}
