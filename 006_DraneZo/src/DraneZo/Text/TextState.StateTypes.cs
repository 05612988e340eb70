/*
 * Holds the formatting of a run of text (font, size, spacing, scaling, colors, decorations,
 * rendering mode, alignment, text matrix and kerning) and records in a bitmask which of those
 * values were assigned explicitly. A state works in one of two modes, chosen by its source kind. A
 * free-standing state only stores values. A state bound to a segment through BindContext reads
 * several values live from the segment's source and pushes each property change back into the
 * glyph source, usually after calling the segment's hjsd(). ApplyState, ApplyChangesFrom, Clone
 * and FillMissingFrom merge states by checking those flags. String widths are cached per string
 * until a width-related property changes, and the state can be written to and read back from XML
 * attributes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace DraneZo.Text
{
    public partial class TextState
    {
        #region Fields

        /// <summary>
        /// Bit masks for the _states field. Each constant is a distinct power of two, from 1 up to
        /// 65536, so one int records which of these seventeen properties were assigned.
        /// Invisibility has no bit here; it is tracked by its own bool field instead.
        /// </summary>
        private static class StateTypes
        {
            public const int BackgroundColor = 1;
            public const int TextDecorationUnderline = 2;
            public const int CharacterSpacing = 4;
            public const int LineSpacing = 8;
            public const int TextFont = 16;
            public const int ForegroundColor = 32;
            public const int HorizontalScaling = 64;
            public const int TextMatrix = 128;
            public const int WordSpacing = 256;
            public const int FontStyle = 512;
            public const int FontSize = 1024;
            public const int HorizontalAlignment = 2048;
            public const int VerticalAlignment = 4096;
            public const int TextDecorationStrikeout = 8192;
            public const int SupSub = 16384;
            public const int StrokingColor = 32768;
            public const int RenderingMode = 65536;
        }

        private bool _underline;
        private bool _strikeOut;
        private bool _flagTx;
        private bool _flagTy;
        private Color _backgroundColor;
        private float _characterSpacing;
        private float _lineSpacing;
        private bool _isSubscipt;
        private bool _isSuperscipt;
        /// <summary>
        /// True while the stored font size holds the reduced size applied by Subscript or
        /// Superscript. It lets the reduction be applied once and undone once, however the two
        /// setters are called.
        /// </summary>
        private bool _isSup;
        private Matrix _textMatrix;
        private float _wordSpacing;
        private bool _invisibility;
        private TextRenderingMode _renderingMode;
        private FontStyles _fontStyle;
        private float _fontSize;
        private bool _kerningEnabled;
        /// <summary>
        /// Kerning adjustments keyed by an index. MeasureStringCore adds an entry's value to a
        /// width only when the key is smaller than the measured string's length.
        /// </summary>
        private Dictionary<int, double> _kerningTable;
        /// <summary>
        /// _source, _glyphSource, _updateScope and _layoutMetrics are filled by BindContext and
        /// cleared by UnbindContext. The segment-mode branches of the getters and setters read
        /// them, so they must be bound before any of those branches run.
        /// </summary>
        private TextStateSource _source;
        private GlyphSource _glyphSource;
        private TextSegment _segment;
        private TextUpdateScope _updateScope;
        /// <summary>
        /// ApplyChangesFrom copies an incoming offset only when this one is within 0.001 of zero,
        /// and an incoming shift only when this one is within 0.1 of zero.
        /// </summary>
        private double _baselineOffset;
        private double _baselineShift;
        /// <summary>
        /// Handler lists raised after a change: the font list by the Font setter, the metrics list
        /// by the FontSize and HorizontalScaling setters. They are changed through the
        /// Interlocked-based add and remove methods below.
        /// </summary>
        private EventHandler _fontChanged;
        private EventHandler _metricsChanged;
        private LayoutMetrics _layoutMetrics;
        /// <summary>
        /// Cache of measured widths keyed by the exact string. It is null after ClearMeasures and
        /// is recreated lazily by GetMeasuresDictionary.
        /// </summary>
        private Dictionary<string, double> _measuresDictionary;
        /// <summary>
        /// Invisibility flag kept outside _states, so GetFlagBits and SetFlagBits neither report
        /// nor restore it.
        /// </summary>
        private bool _isInvisibilitySet;
        /// <summary>
        /// Bitmask of StateTypes values for properties assigned explicitly. The Is...Set properties
        /// below read and write single bits of it.
        /// </summary>
        private int _states;
        private Font _font;
        /// <summary>
        /// Set by the parameterless constructor so that the first GetFont call can supply a default
        /// font. GetFont clears it on that first read.
        /// </summary>
        private bool _isReset;
        private TextStateKind _sourceKind;
        private Color _foregroundColor = Color.hcrl;
        private Color _strokingColor = Color.hcrl;
        /// <summary>
        /// Percentage: 100 leaves widths unchanged. MeasureStringCore multiplies by value / 100, so
        /// 80 turns a width of 10 into 8.
        /// </summary>
        private float _horizontalScaling = 100;
        public readonly float TabstopDefaultValue = 8f;
        private VerticalAlignment _verticalAlignment = VerticalAlignment.Bottom;
        private HorizontalAlignment _horizontalAlignment = DraneZo.HorizontalAlignment.Left;
        private CoordinateOrigin _coordinateOrigin = DraneZo.Text.CoordinateOrigin.Descender;
        private TabLeaderType _tabLeaderType = TabLeaderType.None;
        #endregion

        /// <summary>
        /// Assigns through the public properties, so each of these five values is flagged as set. A
        /// background equal to Color.Empty is the exception: the BackgroundColor setter treats it
        /// as removal and leaves that flag clear. Neither the source kind nor _isReset is assigned
        /// here.
        /// </summary>
        internal TextState(Color backgroundColor, Color foregroundColor, FontStyles fontStyles, Font font, float fontSize)
        {
            this.BackgroundColor = backgroundColor;
            this.ForegroundColor = foregroundColor;

            this.FontStyle = fontStyles;
            this.Font = font;
            this.FontSize = fontSize;
        }

        #region Constructors
        /// <summary>
        /// Same as the constructor above, except that both colors are first converted with
        /// Color.FromRgb.
        /// </summary>
        internal TextState(System.Drawing.Color bc, System.Drawing.Color fc, FontStyles fs, Font f, float fsize)
        {
            this.BackgroundColor = Color.FromRgb(bc);
            this.ForegroundColor = Color.FromRgb(fc);
            this.FontStyle = fs;
            this.Font = f;
            this.FontSize = fsize;
        }
        /// <summary>
        /// Starts unbound with no flags set. Because _isReset is true, the first GetFont call fills
        /// in a font from FontFactory.ckiu() when none was assigned.
        /// </summary>
        public TextState()
        {
            SetSourceKind(TextStateKind.New);
            this._isReset = true;
        }
        #endregion

        internal TextState(TextStateSource source) { }

        /// <summary>
        /// Links the segment and this state both ways, then binds to the segment's glyph source
        /// when the segment reports the Segment kind. Any other kind leaves the state
        /// free-standing.
        /// </summary>
        internal TextState(TextSegment segment)
        {
            this._segment = segment;
            // The back reference lets the segment reach its state, while _segment lets the setters
            // call hjsd() and the glyph source.
            segment.TextState = this;

            // Only segments that report the Segment kind are bound. Every other segment ends in
            // the New kind at the bottom of the constructor.
            if (segment.hjrt() == TextStateKind.Segment)
            {
                BindContext(segment.hjsj());

                // The raw setters write the source values without going through the properties, so
                // nothing is pushed back into the segment while the state is built.
                SetCharacterSpacingValue(_source.cdhs());
                IsCharacterSpacingSet = true;

                _horizontalScaling = _source.cdiq();
                IsHorizontalScalingSet = true;

                SetTextMatrixValue(new Matrix(_source.cdis().dqpo()));
                IsTextMatrixSet = true;

                SetWordSpacingValue(_source.cdja());
                IsWordSpacingSet = true;

                //render mode 3 - invisible text
                SetInvisibleOn(_source.cdhu() == 3);
                if (GetInvisibleOn())
                {
                    IsInvisibilitySet = true;
                }

                // The rendering mode is stored and flagged here even when it is the fill mode.
                // ApplyState, by contrast, flags only modes other than FillText.
                SetRenderingMode((TextRenderingMode)_source.cdhu());

                IsRenderingModeSet = true;
                return;
            }

            SetSourceKind(TextStateKind.New);
        }

        /// <summary>
        /// Combines the style bits and looks up the font. For example, bold and italic give Bold |
        /// Italic, and italic alone gives Regular | Italic.
        /// </summary>
        public TextState(string fontFamily, bool bold, bool italic)
            : this()
        {
            FontStyles fs = FontStyles.Regular;
            if (bold) { fs = FontStyles.Bold; }
            if (italic) { fs |= FontStyles.Italic; }

            // The Font setter flags only the font. The style stays unflagged, so the FontStyle
            // getter later derives it from the font's flags and name.
            Font = FontRepository.FindFont(fontFamily, fs);
        }

        internal bool GetUnderlineOn() { return _underline; }
        internal void SetUnderlineOn(bool value) { _underline = value; }

        internal bool GetStrikeOutOn() { return _strikeOut; }
        internal void SetStrikeOutOn(bool value) { _strikeOut = value; }

        internal bool GetFlagTx() { return _flagTx; }
        internal void SetFlagTx(bool value) { _flagTx = value; }

        internal bool GetFlagTy() { return _flagTy; }
        internal void SetFlagTy(bool value) { _flagTy = value; }

        internal Color GetBackgroundColorValue() { return _backgroundColor; }
        internal void SetBackgroundColorValue(Color value) { _backgroundColor = value; }

        internal float GetCharacterSpacingValue() { return _characterSpacing; }
        internal void SetCharacterSpacingValue(float value) { _characterSpacing = value; }

        internal float GetLineSpacingValue() { return _lineSpacing; }
        internal void SetLineSpacingValue(float value) { _lineSpacing = value; }
        /// <summary>
        /// Lazy default: on the first read after the parameterless constructor, a missing font is
        /// replaced by the factory font. Later reads return whatever is stored, including null.
        /// </summary>
        internal Font GetFont()
        {
            if (_isReset)
            {
                if (_font == null)
                {
                    _font = FontFactory.ckiu();
                }

                _isReset = false;
            }

            return _font;
        }
        internal void SetFont(Font value) { _font = value; }

        internal Matrix GetTextMatrix() { return _textMatrix; }
        internal void SetTextMatrixValue(Matrix value) { _textMatrix = value; }

        internal float GetWordSpacingValue() { return _wordSpacing; }
        internal void SetWordSpacingValue(float value) { _wordSpacing = value; }

        internal bool GetInvisibleOn() { return _invisibility; }
        internal void SetInvisibleOn(bool value) { _invisibility = value; }

        internal TextRenderingMode GetRenderingMode() { return _renderingMode; }
        internal void SetRenderingMode(TextRenderingMode value) { _renderingMode = value; }

        internal FontStyles GetFontStyles() { return _fontStyle; }
        internal void SetFontStyles(FontStyles value) { _fontStyle = value; }

        internal float GetFontSizeValue() { return _fontSize; }
        internal void SetFontSizeValue(float value) { _fontSize = value; }

        internal bool GetKerningEnabled() { return _kerningEnabled; }
        internal void SetKerningEnabled(bool value) { _kerningEnabled = value; }

        internal Dictionary<int, double> GetKerningTable() { return _kerningTable; }
        internal void SetKerningTable(Dictionary<int, double> value) { _kerningTable = value; }

        public string TabTag => ResourceStrings.gjzz(1336060984);

        /// <summary>
        /// Adds a handler without a lock. The loop combines the handler with a snapshot of the list
        /// and retries when another thread replaced the list before the swap.
        /// </summary>
        internal void AddFontChangedHandler(EventHandler value)
        {
            EventHandler previousHandler;
            EventHandler currentHandler = _fontChanged;
            do
            {
                previousHandler = currentHandler;
                EventHandler newHandler = (EventHandler)Delegate.Combine(previousHandler, value);
                // CompareExchange returns the value that was in the field before the call. That
                // value equals previousHandler only when this thread's new list was stored, which
                // ends the loop.
                currentHandler = System.Threading.Interlocked.CompareExchange(ref _fontChanged, newHandler, previousHandler);
            } while (currentHandler != previousHandler);
        }

        /// <summary>
        /// Mirror of AddFontChangedHandler, using Delegate.Remove. Removing a handler that is not
        /// in the list leaves the list as it was.
        /// </summary>
        internal void RemoveFontChangedHandler(EventHandler value)
        {
            EventHandler previousHandler;
            EventHandler currentHandler = _fontChanged;
            do
            {
                previousHandler = currentHandler;
                EventHandler newHandler = (EventHandler)Delegate.Remove(previousHandler, value);
                currentHandler = System.Threading.Interlocked.CompareExchange(ref _fontChanged, newHandler, previousHandler);
            } while (currentHandler != previousHandler);
        }

        /// <summary>
        /// Same lock-free retry loop as the font handlers, applied to the metrics-changed list.
        /// </summary>
        internal void AddMetricsChangedHandler(EventHandler value)
        {
            EventHandler previousHandler;
            EventHandler currentHandler = _metricsChanged;
            do
            {
                previousHandler = currentHandler;
                EventHandler newHandler = (EventHandler)Delegate.Combine(previousHandler, value);
                currentHandler = System.Threading.Interlocked.CompareExchange(ref _metricsChanged, newHandler, previousHandler);
            } while (currentHandler != previousHandler);
        }

        /// <summary>
        /// Lock-free removal from the metrics-changed list, built the same way as
        /// RemoveFontChangedHandler.
        /// </summary>
        internal void RemoveMetricsChangedHandler(EventHandler value)
        {
            EventHandler previousHandler;
            EventHandler currentHandler = _metricsChanged;
            do
            {
                previousHandler = currentHandler;
                EventHandler newHandler = (EventHandler)Delegate.Remove(previousHandler, value);
                currentHandler = System.Threading.Interlocked.CompareExchange(ref _metricsChanged, newHandler, previousHandler);
            } while (currentHandler != previousHandler);
        }

        /// <summary>
        /// Recreates the width cache after ClearMeasures has nulled it, so callers never receive
        /// null.
        /// </summary>
        private Dictionary<string, double> GetMeasuresDictionary()
        {
            if (_measuresDictionary == null)
            {
                _measuresDictionary = new Dictionary<string, double>();
            }
            return _measuresDictionary;
        }

        private void SetMeasuresDictionary(Dictionary<string, double> value)
        {
            _measuresDictionary = value;
        }

        /// <summary>
        /// The ...IfSet getters return null when the value was never assigned explicitly. This lets
        /// callers tell an unset value apart from a stored default, such as a background that was
        /// never given.
        /// </summary>
        internal Color GetBackgroundColorIfSet()
        {
            if (IsBackgroundColorSet)
            {
                return GetBackgroundColorValue();
            }
            return null;
        }
        /// <summary>
        /// Flag pattern shared by the Is...Set properties: true ORs the bit in, and false ANDs with
        /// its complement. For example, _states 5 (background and spacing bits) becomes 4 when the
        /// background flag is cleared.
        /// </summary>
        protected bool IsBackgroundColorSet
        {
            get { return (_states & StateTypes.BackgroundColor) != 0; }
            set
            {
                if (value)
                {
                    _states |= StateTypes.BackgroundColor;
                }
                else
                {
                    _states &= ~StateTypes.BackgroundColor;
                }
            }
        }

        internal bool? GetUnderlineIfSet()
        {
            if (IsUnderlineSet)
            {
                return GetUnderlineOn();
            }
            return null;
        }
        protected bool IsUnderlineSet
        {
            get { return (_states & StateTypes.TextDecorationUnderline) != 0; }
            set
            {
                if (value)
                {
                    _states |= StateTypes.TextDecorationUnderline;
                }
                else
                {
                    _states &= ~StateTypes.TextDecorationUnderline;
                }
            }
        }
        internal bool? GetStrikeOutIfSet()
        {
            if (IsStrikeOutSet)
            {
                return GetStrikeOutOn();
            }
            return null;
        }
        protected bool IsStrikeOutSet
        {
            get { return (_states & StateTypes.TextDecorationStrikeout) != 0; }
            set
            {
                if (value)
                {
                    _states |= StateTypes.TextDecorationStrikeout;
                }
                else
                {
                    _states &= ~StateTypes.TextDecorationStrikeout;
                }
            }
        }
        internal float? GetCharacterSpacingIfSet()
        {
            if (IsCharacterSpacingSet)
            {
                return GetCharacterSpacingValue();
            }
            return null;
        }
        protected bool IsCharacterSpacingSet
        {
            get { return (_states & StateTypes.CharacterSpacing) != 0; }
            set
            {
                if (value)
                {
                    _states |= StateTypes.CharacterSpacing;
                }
                else
                {
                    _states &= ~StateTypes.CharacterSpacing;
                }
            }
        }

        internal float? GetLineSpacingIfSet()
        {
            if (IsLineSpacingSet)
            {
                return GetLineSpacingValue();
            }
            return null;
        }
        protected bool IsLineSpacingSet
        {
            get { return (_states & StateTypes.LineSpacing) != 0; }
            set
            {
                if (value)
                {
                    _states |= StateTypes.LineSpacing;
                }
                else
                {
                    _states &= ~StateTypes.LineSpacing;
                }
            }
        }
        /// <summary>
        /// Goes through GetFont, so a freshly constructed state that has the font flag set can
        /// still get the lazy default font.
        /// </summary>
        internal Font GetFontIfSet()
        {
            if (IsFontSet)
            {
                return GetFont();
            }
            return null;
        }
        protected bool IsFontSet
        {
            get { return (_states & StateTypes.TextFont) != 0; }
            set
            {
                if (value)
                {
                    _states |= StateTypes.TextFont;
                }
                else
                {
                    _states &= ~StateTypes.TextFont;
                }
            }
        }
        /// <summary>
        /// Reads the stored field, not the ForegroundColor property, so it skips the live re-read
        /// from the segment source that the property does in segment mode.
        /// </summary>
        internal Color GetForegroundColorIfSet()
        {
            if (IsForegroundColorSet)
            {
                return _foregroundColor;
            }
            return null;
        }
        protected bool IsForegroundColorSet
        {
            get { return (_states & StateTypes.ForegroundColor) != 0; }
            set
            {
                if (value)
                {
                    _states |= StateTypes.ForegroundColor;
                }
                else
                {
                    _states &= ~StateTypes.ForegroundColor;
                }
            }
        }
        internal Color GetStrokingColorIfSet()
        {
            if (IsStrokingColorSet)
            {
                return _strokingColor;
            }
            return null;
        }
        protected bool IsStrokingColorSet
        {
            get { return (_states & StateTypes.StrokingColor) != 0; }
            set
            {
                if (value)
                {
                    _states |= StateTypes.StrokingColor;
                }
                else
                {
                    _states &= ~StateTypes.StrokingColor;
                }
            }
        }
        /// <summary>
        /// Returns the stored percentage directly rather than through the HorizontalScaling
        /// property.
        /// </summary>
        internal float? GetHorizontalScalingIfSet()
        {
            if (IsHorizontalScalingSet)
            {
                return _horizontalScaling;
            }
            return null;
        }
        protected bool IsHorizontalScalingSet
        {
            get { return (_states & StateTypes.HorizontalScaling) != 0; }
            set
            {
                if (value)
                {
                    _states |= StateTypes.HorizontalScaling;
                }
                else
                {
                    _states &= ~StateTypes.HorizontalScaling;
                }
            }
        }
        internal Matrix GetTextMatrixIfSet()
        {
            if (IsTextMatrixSet)
            {
                return GetTextMatrix();
            }
            return null;
        }
        protected bool IsTextMatrixSet
        {
            get { return (_states & StateTypes.TextMatrix) != 0; }
            set
            {
                if (value)
                {
                    _states |= StateTypes.TextMatrix;
                }
                else
                {
                    _states &= ~StateTypes.TextMatrix;
                }
            }
        }
        internal float? GetWordSpacingIfSet()
        {
            if (IsWordSpacingSet)
            {
                return GetWordSpacingValue();
            }
            return null;
        }
        protected bool IsWordSpacingSet
        {
            get { return (_states & StateTypes.WordSpacing) != 0; }
            set
            {
                if (value)
                {
                    _states |= StateTypes.WordSpacing;
                }
                else
                {
                    _states &= ~StateTypes.WordSpacing;
                }
            }
        }
        internal FontStyles? GetFontStyleIfSet()
        {
            if (IsFontStyleSet)
            {
                return GetFontStyles();
            }
            return null;
        }
        protected bool IsFontStyleSet
        {
            get { return (_states & StateTypes.FontStyle) != 0; }
            set
            {
                if (value)
                {
                    _states |= StateTypes.FontStyle;
                }
                else
                {
                    _states &= ~StateTypes.FontStyle;
                }
            }
        }
        internal float? GetFontSizeIfSet()
        {
            if (IsFontSizeSet)
            {
                return GetFontSizeValue();
            }
            return null;
        }
        protected bool IsFontSizeSet
        {
            get { return (_states & StateTypes.FontSize) != 0; }
            set
            {
                if (value)
                {
                    _states |= StateTypes.FontSize;
                }
                else
                {
                    _states &= ~StateTypes.FontSize;
                }
            }
        }
        internal HorizontalAlignment? GetHorizontalAlignmentIfSet()
        {
            if (IsHorizontalAlignmentSet)
            {
                return _horizontalAlignment;
            }
            return null;
        }
        protected bool IsHorizontalAlignmentSet
        {
            get { return (_states & StateTypes.HorizontalAlignment) != 0; }
            set
            {
                if (value)
                {
                    _states |= StateTypes.HorizontalAlignment;
                }
                else
                {
                    _states &= ~StateTypes.HorizontalAlignment;
                }
            }
        }
        internal VerticalAlignment? GetVerticalAlignmentIfSet()
        {
            if (IsVerticalAlignmentSet)
            {
                return _verticalAlignment;
            }
            return null;
        }
        protected bool IsVerticalAlignmentSet
        {
            get { return (_states & StateTypes.VerticalAlignment) != 0; }
            set
            {
                if (value)
                {
                    _states |= StateTypes.VerticalAlignment;
                }
                else
                {
                    _states &= ~StateTypes.VerticalAlignment;
                }
            }
        }
        /// <summary>
        /// One bit covers both subscript and superscript. Merging code copies _isSup, Superscript
        /// and Subscript together when it is set.
        /// </summary>
        protected bool IsSubSuperscriptSet
        {
            get { return (_states & StateTypes.SupSub) != 0; }
            set
            {
                if (value)
                {
                    _states |= StateTypes.SupSub;
                }
                else
                {
                    _states &= ~StateTypes.SupSub;
                }
            }
        }

        internal TextRenderingMode? GetRenderingModeIfSet()
        {
            if (IsRenderingModeSet)
            {
                return GetRenderingMode();
            }
            return null;
        }
        protected bool IsRenderingModeSet
        {
            get { return (_states & StateTypes.RenderingMode) != 0; }
            set
            {
                if (value)
                {
                    _states |= StateTypes.RenderingMode;
                }
                else
                {
                    _states &= ~StateTypes.RenderingMode;
                }
            }
        }

        internal bool? GetInvisibilityIfSet()
        {
            if (IsInvisibilitySet)
            {
                return GetInvisibleOn();
            }
            return null;
        }

        /// <summary>
        /// Backed by its own bool rather than a bit in _states.
        /// </summary>
        protected bool IsInvisibilitySet
        {
            get { return _isInvisibilitySet; }
            set { _isInvisibilitySet = value; }
        }

        internal TextStateKind GetSourceKind() { return _sourceKind; }
        internal void SetSourceKind(TextStateKind value)
        {
            _sourceKind = value;
        }

        /// <summary>
        /// Binds this state to a glyph source. It switches to segment mode, caches the source's
        /// objects, and then fills every unset value from the source through ApplyState.
        /// </summary>
        internal void BindContext(GlyphSource value)
        {
            // The kind is switched first so that the property setters called inside ApplyState
            // push their values to the segment. The fields must be assigned before ApplyState,
            // which uses _updateScope and _glyphSource.
            SetSourceKind(TextStateKind.Segment);
            _glyphSource = value;
            _source = value.ciic();
            _updateScope = value.cifw;
            // Sub and superscript values assigned explicitly are kept. Only unset ones are taken
            // from the glyph source.
            if (!IsSubSuperscriptSet)
            {
                _isSuperscipt = value.cihb;
                _isSubscipt = value.cihc;
            }
            _layoutMetrics = value.cimd();

            // The state is applied to itself: explicitly set values are re-sent through the
            // properties, and unset ones are read from the source.
            ApplyState(this, value.ciic());
        }

        /// <summary>
        /// Returns to free-standing mode. The stored values stay in the fields, so getters now
        /// answer from them, and _segment keeps its reference.
        /// </summary>
        internal void UnbindContext()
        {
            SetSourceKind(TextStateKind.New);
            _glyphSource = null;
            _source = null;
            _updateScope = null;
            _layoutMetrics = null;
        }

        /// <summary>
        /// Pushes the current layout metrics into the glyph source. The FontSize setter calls this
        /// after changing the size on those metrics.
        /// </summary>
        private void ApplyLayoutMetrics()
        {
            _glyphSource.cimc(_layoutMetrics);
        }

        /// <summary>
        /// Merges state with low-level values read from lowState. A value that state has flagged is
        /// assigned through its property, which in segment mode writes it to the segment. An
        /// unflagged value is read from lowState through the raw setters and then flagged, so later
        /// merges treat it as set.
        /// </summary>
        private void ApplyState(TextState state, TextStateSource lowState)
        {
            // cjvi and cjvj are paired. The second call sits in finally, so it runs even when one
            // of the assignments throws.
            _updateScope.cjvi();
            try
            {
                // set the Font for the new object
                if (state.IsFontSet)
                {
                    // A font that is flagged but null is replaced by TextStamp.hjzz() and stored
                    // back into state before it is copied.
                    if (state.GetFont() == null)
                    {
                        state.SetFont(TextStamp.hjzz());
                    }
                    this.Font = state.GetFont();
                }
                else
                {
                    // Without an explicit font, one is built from the source's font object when
                    // that object exists, and TextStamp.hjzz() is used otherwise. Either way the
                    // font is stored raw and flagged.
                    SetFont((lowState.cdie() != null) ? new Font((IElementContext)_glyphSource.cifx.__n325075a64140b2cd7801469d(), lowState.cdie()) : TextStamp.hjzz());
                    IsFontSet = true;
                }

                // set the Font size
                if (state.IsFontSizeSet)
                {
                    FontSize = state.GetFontSizeValue();
                }
                else
                {
                    // A source size within 0.000001 of zero counts as missing. For example, a
                    // source size of 0 stores TextStamp.hjzu, while 9.5 stores 9.5.
                    SetFontSizeValue((Math.Abs(lowState.cdig()) > 0.000001) ? lowState.cdig() : TextStamp.hjzu);
                    IsFontSizeSet = true;
                }

                // set character spacing
                if (state.IsCharacterSpacingSet)
                {
                    CharacterSpacing = state.GetCharacterSpacingValue();
                }
                else
                {
                    SetCharacterSpacingValue(lowState.cdhs());
                    IsCharacterSpacingSet = true;
                }

                if (state.IsForegroundColorSet)
                {
                    ForegroundColor = state._foregroundColor;
                }
                else
                {
                    _foregroundColor = GetColorFromOperators(lowState.cdik());
                    IsForegroundColorSet = true;
                }

                if (state.IsStrokingColorSet)
                {
                    StrokingColor = state._strokingColor;
                }
                else
                {
                    _strokingColor = GetColorFromOperators(lowState.cdim());
                    IsStrokingColorSet = true;
                }

                // Line spacing has no source fallback, so an unset value stays unset.
                if (state.IsLineSpacingSet)
                {
                    LineSpacing = state.GetLineSpacingValue();
                }

                if (state.IsHorizontalScalingSet)
                {
                    HorizontalScaling = state._horizontalScaling;
                }
                else
                {
                    // Try to get nondefault but exact initial value
                    _horizontalScaling = lowState.cdiq();
                    IsHorizontalScalingSet = true;
                }

                if (state.IsTextMatrixSet)
                {
                    ApplyTextMatrix(state.GetTextMatrix());
                }
                else
                {
                    SetTextMatrixValue(new Matrix(lowState.cdis().dqpo()));
                    IsTextMatrixSet = true;
                }

                if (state.IsWordSpacingSet) { WordSpacing = state.GetWordSpacingValue(); }
                else
                {
                    // Try to get nondefault but exact initial value
                    SetWordSpacingValue(lowState.cdja());
                    IsWordSpacingSet = true;
                }

                // Font style, background, underline and strike-out are copied only when state has
                // them set. Nothing is read from the source for them.
                if (state.IsFontStyleSet)
                {
                    FontStyle = state.GetFontStyles();
                }
                if (state.IsBackgroundColorSet)
                {
                    BackgroundColor = state.GetBackgroundColorValue();
                }
                if (state.IsUnderlineSet)
                {
                    Underline = state.GetUnderlineOn();
                }
                if (state.IsStrikeOutSet)
                {
                    StrikeOut = state.GetStrikeOutOn();
                }

                // Without an explicit value, invisibility is taken from source rendering mode 3.
                // In that case both the invisibility and rendering-mode flags are set, and the
                // mode is stored.
                if (state.IsInvisibilitySet)
                {
                    Invisible = state.GetInvisibleOn();
                }
                else
                {
                    //render mode 3 - invisible text
                    SetInvisibleOn(lowState.cdhu() == 3);
                    if (GetInvisibleOn())
                    {
                        IsInvisibilitySet = true;
                        IsRenderingModeSet = true;

                        SetRenderingMode((TextRenderingMode)lowState.cdhu());
                    }
                }

                // A source in FillText mode stores the mode but leaves its flag clear, so plain
                // fill is not treated as explicit. Any other mode is flagged, and the Invisible
                // mode also flags invisibility.
                if (state.IsRenderingModeSet)
                {
                    RenderingMode = state.GetRenderingMode();
                }
                else
                {
                    SetRenderingMode((TextRenderingMode)lowState.cdhu());
                    if (GetRenderingMode() != TextRenderingMode.FillText)
                    {
                        IsRenderingModeSet = true;
                        if (GetRenderingMode() == TextRenderingMode.Invisible)
                        {
                            IsInvisibilitySet = true;
                        }
                    }
                }

                // _isSup is copied before the two setters run. If they saw the old value, they
                // could shrink an already reduced size a second time (see Clone).
                if (state.IsSubSuperscriptSet)
                {
                    _isSup = state._isSup;
                    Superscript = state.Superscript;
                    Subscript = state.Subscript;
                }

                // The adjustments are copied into a new dictionary, so later edits to either table
                // do not affect the other.
                if (state.HasKerningAdjustments() && state.GetKerningAdjustments() != null)
                {
                    SetHasKerningAdjustments(true);
                    SetKerningAdjustments(new Dictionary<int, double>(state.GetKerningAdjustments()));
                }
            }
            finally
            {
                _updateScope.cjvj();
            }
        }
        /// <summary>
        /// Copies another state's explicit values onto this one. A bound state hands everything to
        /// ApplyChangesToSegment. A fragment state with segments uses one of its segments' states
        /// as the fallback for each property it leaves unset. Any other state copies only its
        /// flagged values and then adjusts baseline, tab leader and sub/superscript.
        /// </summary>
        public virtual void ApplyChangesFrom(TextState textState)
        {
            if (GetSourceKind() == TextStateKind.Segment)
            {
                ApplyChangesToSegment(textState);
                return;
            }
            var state1 = textState as TextFragmentState;
            if (state1 != null && state1.hjjp().Segments.Count > 0)
            {
                TextState state2 = state1.hjjp().Segments[1].TextState;
                // For each property below, textState's explicit value wins. Next comes state2's
                // value when state2 has that flag. Otherwise this state keeps its own value.
                if (textState.IsFontSet)
                {
                    Font = textState.GetFont();
                }
                else if (state2.IsFontSet) { this.Font = state2.GetFont(); }

                if (textState.IsFontSizeSet)
                {
                    FontSize = textState.GetFontSizeValue();
                }
                else if (state2.IsFontSizeSet) { FontSize = state2.FontSize; }

                if (textState.IsCharacterSpacingSet)
                {
                    CharacterSpacing = textState.GetCharacterSpacingValue();
                }
                else if (state2.IsCharacterSpacingSet) { CharacterSpacing = state2.CharacterSpacing; }

                if (textState.IsForegroundColorSet)
                {
                    ForegroundColor = textState._foregroundColor;
                }
                else if (state2.IsForegroundColorSet) { ForegroundColor = state2.ForegroundColor; }

                if (textState.IsStrokingColorSet)
                {
                    StrokingColor = textState._strokingColor;
                }
                else if (state2.IsStrokingColorSet) { StrokingColor = state2.StrokingColor; }

                if (textState.IsLineSpacingSet)
                {
                    LineSpacing = textState.GetLineSpacingValue();
                }
                else if (state2.IsLineSpacingSet) { LineSpacing = state2.LineSpacing; }

                if (textState.IsHorizontalScalingSet)
                {
                    HorizontalScaling = textState._horizontalScaling;
                }
                else if (state2.IsHorizontalScalingSet) { HorizontalScaling = state2.HorizontalScaling; }

                if (textState.IsTextMatrixSet)
                {
                    ApplyTextMatrix(textState.GetTextMatrix());
                }
                else if (state2.IsTextMatrixSet) { ApplyTextMatrix(state2.GetBaseTextMatrix()); }

                if (textState.IsWordSpacingSet) { WordSpacing = textState.GetWordSpacingValue(); }
                else if (state2.IsWordSpacingSet) { WordSpacing = state2.WordSpacing; }

                if (textState.IsFontStyleSet)
                {
                    FontStyle = textState.GetFontStyles();
                }
                else if (state2.IsFontStyleSet) { FontStyle = state2.GetFontStyles(); }

                if (textState.IsBackgroundColorSet)
                {
                    BackgroundColor = textState.GetBackgroundColorValue();
                }
                else if (state2.IsBackgroundColorSet) { BackgroundColor = state2.GetBackgroundColorValue(); }

                if (textState.IsUnderlineSet)
                {
                    Underline = textState.GetUnderlineOn();
                }
                else if (state2.IsUnderlineSet) { Underline = state2.Underline; }

                if (textState.IsStrikeOutSet)
                {
                    StrikeOut = textState.GetStrikeOutOn();
                }
                else if (state2.IsStrikeOutSet) { StrikeOut = state2.StrikeOut; }

                if (textState.IsInvisibilitySet) { Invisible = textState.GetInvisibleOn(); }
                else if (state2.IsInvisibilitySet) { Invisible = state2.Invisible; }

                if (textState.IsRenderingModeSet) { RenderingMode = textState.GetRenderingMode(); }
                else if (state2.IsRenderingModeSet) { RenderingMode = state2.RenderingMode; }

                if (textState.IsHorizontalAlignmentSet) { HorizontalAlignment = textState._horizontalAlignment; }
                else if (state2.IsHorizontalAlignmentSet) { HorizontalAlignment = state2._horizontalAlignment; }

                if (textState.IsVerticalAlignmentSet) { SetVerticalAlignment(textState._verticalAlignment); }
                else if (state2.IsVerticalAlignmentSet) { SetVerticalAlignment(state2._verticalAlignment); }
            }
            else
            {
                // Plain merge: each flagged value of textState is assigned through this state's
                // property. Unset values leave this state untouched.
                if (textState.IsFontSet) { Font = textState.GetFont(); }
                if (textState.IsFontSizeSet) { FontSize = textState.GetFontSizeValue(); }
                if (textState.IsCharacterSpacingSet) { CharacterSpacing = textState.GetCharacterSpacingValue(); }
                if (textState.IsForegroundColorSet) { ForegroundColor = textState._foregroundColor; }
                if (textState.IsStrokingColorSet) { StrokingColor = textState._strokingColor; }
                if (textState.IsLineSpacingSet) { LineSpacing = textState.GetLineSpacingValue(); }
                if (textState.IsHorizontalScalingSet) { HorizontalScaling = textState._horizontalScaling; }
                if (textState.IsTextMatrixSet) { ApplyTextMatrix(textState.GetTextMatrix()); }
                if (textState.IsWordSpacingSet) { WordSpacing = textState.GetWordSpacingValue(); }
                if (textState.IsFontStyleSet) { FontStyle = textState.GetFontStyles(); }
                if (textState.IsBackgroundColorSet) { BackgroundColor = textState.GetBackgroundColorValue(); }
                if (textState.IsUnderlineSet) { Underline = textState.GetUnderlineOn(); }
                if (textState.IsStrikeOutSet) { StrikeOut = textState.GetStrikeOutOn(); }
                if (textState.IsInvisibilitySet) { Invisible = textState.GetInvisibleOn(); }
                if (textState.IsRenderingModeSet) { RenderingMode = textState.GetRenderingMode(); }
                if (textState.IsHorizontalAlignmentSet) { HorizontalAlignment = textState._horizontalAlignment; }
                if (textState.IsVerticalAlignmentSet) { SetVerticalAlignment(textState._verticalAlignment); }

                // An offset is copied only into a state that has none. For example, 0 here and 2.5
                // incoming gives 2.5, while 1.0 here stays 1.0.
                if (Math.Abs(GetBaselineOffset()) < 0.001 && Math.Abs(textState.GetBaselineOffset()) > 0.001)
                    SetBaselineOffset(textState.GetBaselineOffset());
                // The shift uses a coarser 0.1 threshold, and the tab leader type travels together
                // with it.
                if (Math.Abs(GetBaselineShift()) < 0.1 && Math.Abs(textState.GetBaselineShift()) > 0.1)
                {
                    SetBaselineShift(textState.GetBaselineShift());
                    SetTabLeaderType(textState.GetTabLeaderType());
                }

                if (textState.IsSubSuperscriptSet)
                {
                    _isSup = textState._isSup;
                    Superscript = textState.Superscript;
                    Subscript = textState.Subscript;
                }
            }
            // Kerning is merged in both non-segment branches, again as a separate copy of the
            // dictionary.
            if (textState.HasKerningAdjustments() && textState.GetKerningAdjustments() != null)
            {
                SetHasKerningAdjustments(true);
                SetKerningAdjustments(new Dictionary<int, double>(textState.GetKerningAdjustments()));
            }
        }
        /// <summary>
        /// The core values are copied through the source state's getters whatever its flags say, so
        /// an unset font, size, spacing, color, scaling, matrix or word spacing still overwrites
        /// the segment with the source's current value. Style, decorations, invisibility, rendering
        /// mode, sub/superscript and kerning follow only when set.
        /// </summary>
        private void ApplyChangesToSegment(TextState state)
        {
            Font = state.Font;
            FontSize = state.FontSize;
            CharacterSpacing = state.CharacterSpacing;
            ForegroundColor = state.ForegroundColor;
            HorizontalScaling = state.HorizontalScaling;
            ApplyTextMatrix(state.GetBaseTextMatrix());
            WordSpacing = state.WordSpacing;
            if (state.IsFontStyleSet)
            {
                FontStyle = state.GetFontStyles();
            }
            if (state.IsBackgroundColorSet)
            {
                BackgroundColor = state.GetBackgroundColorValue();
            }
            if (state.IsUnderlineSet)
            {
                Underline = state.GetUnderlineOn();
            }
            if (state.IsStrikeOutSet)
            {
                StrikeOut = state.GetStrikeOutOn();
            }
            if (state.IsInvisibilitySet)
            {
                Invisible = state.GetInvisibleOn();
            }
            if (state.IsRenderingModeSet)
            {
                RenderingMode = state.GetRenderingMode();
            }
            if (state.IsSubSuperscriptSet)
            {
                _isSup = state._isSup;
                Superscript = state.Superscript;
                Subscript = state.Subscript;
            }
            if (state.HasKerningAdjustments() && state.GetKerningAdjustments() != null)
            {
                SetHasKerningAdjustments(true);
                SetKerningAdjustments(new Dictionary<int, double>(state.GetKerningAdjustments()));
            }
        }

        /// <summary>
        /// Re-sends background, underline and strike-out through their setters after a font, size,
        /// scale or sub/superscript change. In segment mode the decorations are then rewritten for
        /// the new metrics. Only the decorations flagged as set are re-sent.
        /// </summary>
        private void ReapplyDecorations()
        {
            if (IsBackgroundColorSet)
            {
                BackgroundColor = GetBackgroundColorValue();
            }
            if (this.IsUnderlineSet) { Underline = GetUnderlineOn(); }
            if (this.IsStrikeOutSet) { StrikeOut = GetStrikeOutOn(); }
        }


        /// <summary>
        /// Converts a source color object by its runtime type: RGB, CMYK or gray. Any other type,
        /// including null (for which the `is` tests are false), yields black.
        /// </summary>
        private static Color GetColorFromOperators(IChildrenHost colorSpace)
        {
            if (colorSpace is RgbColor)
            {
                return FromRgbValue((RgbColor)colorSpace);
            }
            if (colorSpace is CmykColor)
            {
                return FromCmykValue((CmykColor)colorSpace);
            }
            if (colorSpace is GrayColor)
            {
                return FromGrayValue((GrayColor)colorSpace);
            }
            return Color.FromRgb(System.Drawing.Color.Black);
        }

        /// <summary>
        /// Pattern colors are resolved by the glyph source with the given rectangle. Any other
        /// color is converted from its components alone.
        /// </summary>
        internal IChildrenHost GetColorValueFor(Color value, Rectangle rect)
        {
            IChildrenHost retColour;
            if (value.PatternColorSpace != null)
            {
                retColour = _glyphSource.cikq(value.PatternColorSpace, rect);
            }
            else
            {
                retColour = ResolveColorValue(_source.cdik(), value);
            }
            return retColour;
        }

        internal static IChildrenHost ResolveColorValue(IChildrenHost colorSpace, Color value)
        {
            var icolor = ToColorSpaceValue(value);
            return icolor;
        }

        /// <summary>
        /// Chooses the color space by component count: 1 gives gray, 3 gives RGB and 4 gives CMYK.
        /// Any other count, for example 2, gives RGB black.
        /// </summary>
        internal static IChildrenHost ToColorSpaceValue(Color value)
        {
            if (value.Data.Length == 1)
            {
                return ToGrayValue(value);
            }

            if (value.Data.Length == 3)
            {
                return ToRgbValue(value);
            }

            if (value.Data.Length == 4)
            {
                return ToCmykValue(value);
            }

            return new RgbColor(0d, 0d, 0d);
        }

        /// <summary>
        /// The color is first converted with hcrp, and the first three components of the result are
        /// used.
        /// </summary>
        internal static RgbColor ToRgbValue(Color color)
        {
            var color1 = color.hcrp();
            return new RgbColor(color1.Data[0], color1.Data[1], color1.Data[2]);
        }

        internal static Color FromRgbValue(RgbColor color)
        {
            return Color.FromRgb(color.fxmj(), color.fxml(), color.fxmn());
        }

        internal static GrayColor ToGrayValue(Color color)
        {
            return new GrayColor(color.hcrq().Data[0]);
        }

        internal static Color FromGrayValue(GrayColor color)
        {
            return Color.FromGray(color.eyab());
        }

        internal static CmykColor ToCmykValue(Color color)
        {
            var color1 = color.hcrr();
            return new CmykColor(color1.Data[0], color1.Data[1], color1.Data[2], color1.Data[3]);
        }

        internal static Color FromCmykValue(CmykColor color)
        {
            return Color.FromCmyk(color.fpxb(), color.fpxd(), color.fpxf(), color.fpxh());
        }

        /// <summary>
        /// Virtual hook used when merging matrices. The base class returns the stored matrix
        /// unchanged.
        /// </summary>
        internal virtual Matrix GetBaseTextMatrix()
        {
            return GetTextMatrix();
        }
        /// <summary>
        /// Stores and flags the matrix. In segment mode it also sends the six coefficients, in A,
        /// B, C, D, E, F order, to the glyph source.
        /// </summary>
        internal virtual void ApplyTextMatrix(Matrix value)
        {
            IsTextMatrixSet = true;
            SetTextMatrixValue(value);

            // If the current textstate is in "LowLevel" mode, then the changes should be applied
            // directly to the "TextSegment".
            if (GetSourceKind() == TextStateKind.Segment)
            {
                _segment.hjsd();
                var val = new double[] { value.A, value.B, value.C, value.D, value.E, value.F };
                // The value is stored again only when cijc returns true. On false, the value
                // stored above remains.
                if (_glyphSource.cijc(val))
                {
                    SetTextMatrixValue(value);
                }
            }
        }

        /// <summary>
        ///     <para>Gets or sets the amount of character spacing parameter.</para>
        /// </summary>
        /// <remarks>
        ///     <para>The default value is <c>0</c>.</para>
        /// </remarks>
        /// <value>The amount of character spacing parameter.</value>
        public virtual float CharacterSpacing
        {
            get { return GetCharacterSpacingValue(); }

            // Flags and stores the value. In segment mode it then passes the value to the glyph
            // source of the segment.
            set
            {
                IsCharacterSpacingSet = true;
                SetCharacterSpacingValue(value);

                // If the current textstate is in "LowLevel" mode, then the changes should be applied
                // directly to the "TextSegment".
                if (GetSourceKind() == TextStateKind.Segment)
                {
                    _segment.hjsd();
                    SetCharacterSpacingValue(value);
                    _segment.hjsj().cilz(value);
                }

                // Character spacing is added once per character in MeasureStringCore, so cached
                // widths are no longer valid.
                ClearMeasures();
            }
        }

        /// <summary>
        ///     <para>Gets or sets the amount of line spacing parameter between lines.</para>
        /// </summary>
        /// <remarks>
        ///     <para>The default value is <c>0</c>.</para>
        /// </remarks>
        ///  <value>The amount of line spacing parameter.</value>
        public virtual float LineSpacing
        {
            get { return GetLineSpacingValue(); }

            // Only stored and flagged. Line spacing is neither sent to a segment nor used in width
            // measurement, so the cache is kept.
            set
            {
                IsLineSpacingSet = true;
                SetLineSpacingValue(value);
            }
        }

        /// <summary>
        ///     <para>Gets or sets the horizontal scaling parameter.</para>
        /// </summary>
        /// <remarks>
        ///     <para>The default value is <c>100</c>.</para>
        /// </remarks>
        /// <value>The horizontal scaling parameter.</value>
        public virtual float HorizontalScaling
        {
            get { return GetHorizontalScaleValue(); }

            // Flags and stores the percentage and forwards it to the segment when bound. It then
            // rewrites decorations, drops cached widths and notifies metrics listeners.
            set
            {
                IsHorizontalScalingSet = true;
                SetHorizontalScaleValue(value);

                // If the current textstate is in "LowLevel" mode, then the changes should be applied
                // directly to the "TextSegment".
                if (GetSourceKind() == TextStateKind.Segment)
                {
                    _segment.hjsd();
                    _segment.hjsj().ciiz(value);
                    SetHorizontalScaleValue(value);
                }

                // The cache is cleared before listeners are raised, so a handler that measures
                // text gets widths at the new scaling.
                ReapplyDecorations();
                ClearMeasures();
                if (_metricsChanged != null)
                {
                    _metricsChanged(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        ///     <para>Gets or sets the ability to draw
        ///     the <see cref="TextFragment.Text" /> as subscript display.</para>
        /// </summary>
        /// <value>
        ///     <para>The ability to use the text as subscript.</para>
        /// </value>
        public virtual bool Subscript
        {
            get { return _isSubscipt; }

            // Setting subscript first clears superscript, then shrinks the font once if it is not
            // already reduced. Clearing it restores the size only when superscript is also off.
            // For example, size 12 with Superscript on is 6.996. Setting Subscript on calls
            // Superscript = false, which restores 12, and then shrinks it back to 6.996 with
            // _isSup true.
            set
            {
                IsSubSuperscriptSet = true;
                if (value)
                {
                    Superscript = false;
                }
                _isSubscipt = value;

                if (value)
                {
                    // The reduction factor is 0.583, so size 12 becomes 6.996. Sizes below 0.01 in
                    // magnitude are left alone and _isSup stays false.
                    if (!_isSup && Math.Abs(FontSize) >= 0.01)
                    {
                        FontSize = (float)(FontSize * 0.583);
                        _isSup = true;
                    }
                }
                // The size is restored only when neither flag remains on. 6.996 / 0.583 gives 12
                // again, within float rounding.
                if (!value && !Superscript && _isSup && Math.Abs(FontSize) >= 0.01)
                {
                    FontSize = (float)(FontSize / 0.583);
                    _isSup = false;
                }

                // If the current textstate is in "LowLevel" mode, then the changes should be applied
                // directly to the "TextSegment".
                if (GetSourceKind() == TextStateKind.Segment)
                {
                    _segment.hjsd();
                    _segment.hjsj().ciml(value);
                }

                ReapplyDecorations();
                ClearMeasures();
            }
        }

        /// <summary>
        ///     <para>Gets or sets the ability to draw the <see cref="TextFragment.Text" />
        ///     as superscript display.</para>
        /// </summary>
        /// <value>
        ///     <para>The ability to use the text as superscript.</para>
        /// </value>
        public virtual bool Superscript
        {
            get { return _isSuperscipt; }

            // Mirror of Subscript: turning superscript on first clears subscript, and the shared
            // _isSup guard keeps the size reduced exactly once.
            set
            {
                IsSubSuperscriptSet = true;
                if (value)
                {
                    Subscript = false;
                }
                _isSuperscipt = value;

                if (value)
                {
                    if (!_isSup && Math.Abs(FontSize) >= 0.01)
                    {
                        FontSize = (float)(FontSize * 0.583);
                        _isSup = true;
                    }
                }
                // Restores the full size only if subscript is also off and a reduction is
                // recorded.
                if (!value && !Subscript && _isSup && Math.Abs(FontSize) >= 0.01)
                {
                    FontSize = (float)(FontSize / 0.583);
                    _isSup = false;
                }

                // If the current textstate is in "LowLevel" mode, then the changes should be applied
                // directly to the "TextSegment".
                if (GetSourceKind() == TextStateKind.Segment)
                {
                    _segment.hjsd();
                    _segment.hjsj().cimk(value);
                }

                ReapplyDecorations();
                ClearMeasures();
            }
        }
        /// <summary>
        /// Empties the width cache and drops the dictionary. The next measurement recreates an
        /// empty one through GetMeasuresDictionary.
        /// </summary>
        private void ClearMeasures()
        {
            GetMeasuresDictionary().Clear();
            SetMeasuresDictionary(null);
        }

        /// <summary>
        ///     <para>Gets or sets the amount of word spacing parameter.</para>
        /// </summary>
        /// <remarks>
        ///     <para>The default value is <c>0</c>.</para>
        /// </remarks>
        /// <value>The amount of word spacing parameter.</value>
        public virtual float WordSpacing
        {
            get { return GetWordSpacingValue(); }

            // Word spacing is not part of MeasureStringCore, so this setter keeps cached widths.
            set
            {
                IsWordSpacingSet = true;
                SetWordSpacingValue(value);

                // If the current textstate is in "LowLevel" mode, then the changes should be applied
                // directly to the "TextSegment".
                if (GetSourceKind() == TextStateKind.Segment)
                {
                    _segment.hjsd();
                    SetWordSpacingValue(value);
                    _segment.hjsj().cima(GetWordSpacingValue());
                }
            }
        }

        /// <summary>
        ///     <para>Gets or sets the option to set current <see cref="TextFragment"/>
        ///     instance as invisible.</para>
        /// </summary>
        /// <value>
        ///     <para>The option to set current <see cref="TextFragment"/> instance as invisible.</para>
        /// </value>
        public virtual bool Invisible
        {
            // In segment mode, when invisibility is neither on nor explicitly set, the glyph
            // source is asked about the segment's character range, and the answer is stored. Once
            // stored as true, it is returned without asking again.
            get
            {
                // If "Invisibility" isn't set yet
                if (!GetInvisibleOn() && !IsInvisibilitySet && GetSourceKind() == TextStateKind.Segment)
                {
                    SetInvisibleOn(_segment.hjsj().cing(_segment.StartCharIndex, _segment.EndCharIndex));
                }

                return GetInvisibleOn();
            }
            // Invisibility drives the rendering mode too: true selects Invisible and false selects
            // FillText. As a result, setting Invisible = false replaces any other explicit mode,
            // such as stroke, with fill.
            set
            {
                IsInvisibilitySet = true;
                SetInvisibleOn(value);

                IsRenderingModeSet = true;
                SetRenderingMode(value ? TextRenderingMode.Invisible : TextRenderingMode.FillText);

                // If the current textstate is in "LowLevel" mode, then the changes should be applied
                // directly to the "TextSegment".
                if (GetSourceKind() != TextStateKind.Segment) return;

                _segment.hjsd();
                SetInvisibleOn(value);

                // The segment's mode is rewritten only when the source's current mode number
                // differs from the one just stored.
                if (_segment.hjsj().ciic().cdhu() != (int)GetRenderingMode())
                {
                    _segment.hjsj().cimb(GetInvisibleOn() ? TextRenderingMode.Invisible : TextRenderingMode.FillText);
                }
            }
        }

        /// <summary>
        ///     <para>Gets or sets the option to set current <see cref="TextFragment"/>
        ///     rendering mode.</para>
        /// </summary>
        public virtual TextRenderingMode RenderingMode
        {
            // In segment mode the mode is read live from the source, not from the stored field.
            get
            {
                // If the current textstate is in "LowLevel" mode, then the value is taken
                // directly from the "TextSegment".
                if (GetSourceKind() == TextStateKind.Segment)
                {
                    return (TextRenderingMode)_source.cdhu();
                }
                return GetRenderingMode();
            }
            // Keeps invisibility in step with the mode: Invisible sets and flags it. Any other
            // mode clears both the value and its flag, so the mode alone decides visibility
            // afterwards.
            set
            {
                IsRenderingModeSet = true;
                SetRenderingMode(value);

                if (value == TextRenderingMode.Invisible)
                {
                    IsInvisibilitySet = true;
                    SetInvisibleOn(true);
                }
                else
                {
                    IsInvisibilitySet = false;
                    SetInvisibleOn(false);
                }

                // If the current textstate is in "LowLevel" mode, then the changes should be applied
                // directly to the "TextSegment".
                if (GetSourceKind() != TextStateKind.Segment) return;

                SetRenderingMode(value);
                if (_segment.hjsj().ciic().cdhu() != (int)GetRenderingMode())
                {
                    _segment.hjsd();
                    _segment.hjsj().cimb(value);
                }
            }
        }

        internal virtual bool HasKerningAdjustments() { return GetKerningEnabled(); }
        internal virtual void SetHasKerningAdjustments(bool value)
        {
            SetKerningEnabled(value);
        }

        internal virtual Dictionary<int, double> GetKerningAdjustments() { return GetKerningTable(); }
        /// <summary>
        /// Kerning counts as enabled exactly when a table is present. Widths are cleared because
        /// MeasureStringCore adds table entries to them.
        /// </summary>
        internal virtual void SetKerningAdjustments(Dictionary<int, double> value)
        {
            SetKerningTable(value);
            SetKerningEnabled(GetKerningTable() != null);
            ClearMeasures();
        }

        /// <summary>
        ///     <para>Gets or sets font size.</para>
        /// </summary>
        /// <value>The font size.</value>
        public virtual float FontSize
        {
            // In segment mode the size comes from the bound layout metrics, not from the stored
            // field.
            get
            {
                // If the current textstate is in "LowLevel" mode, then the value is taken
                // directly from the "TextSegment".
                if (GetSourceKind() == TextStateKind.Segment)
                {
                    return _layoutMetrics.gjkz();
                }
                return GetFontSizeValue();
            }
            // Flags and stores the size. When bound, it updates the layout metrics and pushes them
            // to the glyph source, then rewrites decorations, drops cached widths and notifies
            // metrics listeners.
            set
            {
                IsFontSizeSet = true;
                SetFontSizeValue(value);

                // If the current textstate is in "LowLevel" mode, then the changes should be applied
                // directly to the "TextSegment".
                if (GetSourceKind() == TextStateKind.Segment)
                {
                    _segment.hjsd();
                    _layoutMetrics.gjla(value);
                    ApplyLayoutMetrics();
                }

                ReapplyDecorations();
                ClearMeasures();
                if (_metricsChanged != null)
                {
                    _metricsChanged(this, EventArgs.Empty);
                }
            }
        }


        /// <summary>
        /// In segment mode, two points with x 0 and y values from the source font at FontSize are
        /// mapped through the source's matrix. When dqox() and dqpd() of that matrix are both
        /// within 0.001 of zero, the mapped x results are used in place of the y results. The
        /// height is -upper + lower. Free states combine two values from the font's metrics object
        /// at FontSize the same way.
        /// </summary>
        internal virtual float GetFontHeight()
        {
            if (GetSourceKind() == TextStateKind.Segment)
            {
                double urx1 = 0, llx1 = 0;
                double ury1;
                _glyphSource.ciic().cdiu().dqpm(urx1, _glyphSource.ciic().cdie().__n1b582941c51d5544f04eb54f(FontSize), out urx1, out ury1);
                double lly1;
                _glyphSource.ciic().cdiu().dqpm(llx1, _glyphSource.ciic().cdie().__n81ddc61174c564afff3d22b2(FontSize), out llx1, out lly1);
                if (_glyphSource.ciic().cdiu().dqox() > -0.001 && _glyphSource.ciic().cdiu().dqox() < 0.001 && _glyphSource.ciic().cdiu().dqpd() > -0.001 && _glyphSource.ciic().cdiu().dqpd() < 0.001)
                {
                    ury1 = urx1;
                    lly1 = llx1;
                }

                return (float)(-ury1 + lly1);
            }

            return (float)(-Font.hisp().__n1aac957abf4c57307fde1e03().Sin(FontSize) + Font.hisp().__n1aac957abf4c57307fde1e03().Sqrt(FontSize));
        }

        /// <summary>
        ///     <para>Gets or sets font.</para>
        /// </summary>
        /// <value>A <see cref="Font" /> object representing font to draw text.</value>
        public virtual Font Font
        {
            // In segment mode, the stored font is re-bound to the source's current font program
            // whenever the two differ by reference. The returned font therefore reflects changes
            // made in the segment.
            get
            {
                // If the current textstate is in "LowLevel" mode, then the font is synchronized
                // with the "TextSegment".
                if (GetSourceKind() == TextStateKind.Segment)
                {
                    var pdfFont = _source.cdie();
                    if (!ReferenceEquals(pdfFont, GetFont().hisk()))
                    {
                        GetFont().hisr(_glyphSource.cifx, _source.cdie());
                    }
                }
                return GetFont();
            }
            // Flags and stores the font. When bound, it finds or registers a matching font program
            // through the glyph source, re-binds the stored font to it when needed, and re-encodes
            // the segment text if the program's font object is not the one the new font wraps. It
            // then rewrites decorations, clears widths and raises the font-changed handlers.
            set
            {
                IsFontSet = true;
                SetFont(value);

                // If the current textstate is in "LowLevel" mode, then the changes should be applied
                // directly to the "TextSegment".
                if (GetSourceKind() == TextStateKind.Segment)
                {
                    _segment.hjsd();
                    IFontProgram pdfFont = null;
                    // A font with an existing program goes through ciin when that program has a
                    // non-null value and its flag is true, and through ciil otherwise. If neither
                    // path produces a program, ciin is called with the font's hisp() object.
                    if (value.hiso() != null)
                    {
                        if (value.hiso().__nbfa00002085e539b36e3297a() != null && value.hiso().__nedcb6ca3bb37d0f1e1f25f18())
                        {
                            pdfFont = _glyphSource.ciin(value.hiso().__nbfa00002085e539b36e3297a(), value.IsEmbedded, value.IsSubset, _segment.Text, _segment.hjso(), value.hiso(), value);
                        }
                        else
                        {
                            pdfFont = _glyphSource.ciil(value.hiso(), _segment.Text);
                        }
                    }
                    // If the external font was not found in the repository
                    if (pdfFont == null)
                    {
                        // Add the font to the page resources
                        pdfFont = _glyphSource.ciin(value.hisp(), value.IsEmbedded, value.IsSubset, _segment.Text, _segment.hjso(), null, value);
                    }

                    // GetFont now returns the value stored above. It is re-bound only when it has
                    // no program yet or its program's level differs from the resolved one.
                    if (pdfFont != null)
                    {
                        if (GetFont().hiso() == null || GetFont().hiso().GetLevel() != pdfFont.GetLevel())
                        {
                            // Set the operator parameters
                            GetFont().hisr(_glyphSource.cifx, pdfFont);
                        }
                    }

                    // Assigning Text to itself runs the segment's Text setter again with the new
                    // font program in place.
                    if (pdfFont != null && !ReferenceEquals(value.hisp(), pdfFont.__n325075a64140b2cd7801469d()))
                    {
                        _segment.Text = _segment.Text;
                    }
                }
                // Decorations are rewritten and cached widths dropped before the font-changed
                // handlers run, so handlers see the new font's measurements.
                ReapplyDecorations();
                ClearMeasures();
                if (_fontChanged != null)
                {
                    _fontChanged(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        ///     <para>Gets or sets the foreground color.</para>
        /// </summary>
        /// <value>The foreground color.</value>
        public virtual Color ForegroundColor
        {
            // In segment mode the color is re-read from the source on each call and cached in the
            // field. Stroke-mode text can report the stroking color instead.
            get
            {
                if (GetSourceKind() == TextStateKind.Segment)
                {
                    // If the current textstate is in "LowLevel" mode, then the value is taken
                    // directly from the "TextSegment".
                    _foregroundColor = GetColorFromOperators(_source.cdik());
                    if (_source.cdhu() == 1)
                    {
                        // This applies when the source reports rendering mode 1 and cdii() exceeds
                        // one tenth of cdig(). For example, cdig() 12 gives a threshold of 1.2, so
                        // cdii() 1.5 returns the stroking color.
                        if (_source.cdii() > _source.cdig() / 10f)
                            _foregroundColor = this.StrokingColor;
                    }
                }
                return _foregroundColor;
            }

            set
            {
                SetForegroundColorInternal(value, null);
            }
        }

        /// <summary>
        ///     <para>Gets or sets the stroking color.</para>
        /// </summary>
        /// <value>The stroking color.</value>
        public virtual Color StrokingColor
        {
            get
            {
                // If the current textstate is in "LowLevel" mode, then the value is taken
                // directly from the "TextSegment".
                if (GetSourceKind() == TextStateKind.Segment)
                {
                    return GetColorFromOperators(_source.cdim());
                }

                return _strokingColor;
            }
            set
            {
                SetStrokingColorInternal(value, null);
            }
        }

        /// <summary>
        /// Flags and stores the color. When bound, it writes the converted color and its alpha to
        /// the glyph source, splitting the segment first if needed.
        /// </summary>
        internal void SetForegroundColorInternal(Color value, Rectangle rect)
        {
            IsForegroundColorSet = true;
            _foregroundColor = value;

            // If the current textstate is in "LowLevel" mode, then the changes should be applied
            // directly to the "TextSegment".
            if (GetSourceKind() == TextStateKind.Segment)
            {
                // hjsd() is called only when the segment does not cover the whole text. For a
                // five-character text, a segment from 0 to 4 skips the call, while one from 1 to 3
                // makes it.
                if (_segment.StartCharIndex != 0 || _segment.EndCharIndex != _glyphSource.cihz().fcti().Length - 1)
                {
                    _segment.hjsd();
                }
                _glyphSource.cikt(GetColorValueFor(value, rect), value.A);
                _foregroundColor = value;
            }
        }

        /// <summary>
        /// Same flow as SetForegroundColorInternal for the stroking color. It has no alpha argument
        /// and returns early when the state is not bound.
        /// </summary>
        internal void SetStrokingColorInternal(Color value, Rectangle rect)
        {
            IsStrokingColorSet = true;
            _strokingColor = value;

            // If the current textstate is in "LowLevel" mode, then the changes should be applied
            // directly to the "TextSegment".
            if (GetSourceKind() != TextStateKind.Segment) return;
            if (_segment.StartCharIndex != 0 || _segment.EndCharIndex != _glyphSource.cihz().fcti().Length - 1)
            {
                _segment.hjsd();
            }
            _glyphSource.cikv(GetColorValueFor(value, rect));
            _strokingColor = value;
        }

        /// <summary>
        ///     <para>Gets or sets the option to draw
        ///     the <see cref="TextFragment.Text" /> as underlined.</para>
        /// </summary>
        /// <value>
        ///     <para>The option to use underline effect.</para>
        /// </value>
        public virtual bool Underline
        {
            // In segment mode an explicit value wins. Otherwise, when the edit options ask for it,
            // the text operators are scanned, and a matching underline operator turns the stored
            // flag on. The scan can only switch underline on; it never switches it off.
            get
            {
                if (GetSourceKind() == TextStateKind.Segment)
                {
                    if (IsUnderlineSet)
                    {
                        return GetUnderlineOn();
                    }

                    if (_segment != null && _segment.TextEditOptions != null && _segment.TextEditOptions.ToAttemptGetUnderlineFromSource)
                    {
                        if (_glyphSource != null)
                        {
                            // Get all operators
                            List<TextOperation> operators = _glyphSource.cimy(_updateScope.cjuu(), false);

                            // Get the operator which is responsible to draw our text
                            if (_glyphSource.cimv(operators) != null)
                            {
                                SetUnderlineOn(true);
                            }
                        }
                    }
                }

                return GetUnderlineOn();
            }

            // Setting false clears the explicit flag rather than recording an explicit false.
            // Merges, Clone and WriteXml therefore treat the underline as unset afterwards.
            set
            {
                if (!value)
                {
                    IsUnderlineSet = false;
                    SetUnderlineOn(value);

                    // If the current textstate is in "LowLevel" mode, then the changes should be applied
                    // directly to the "TextSegment".
                    if (GetSourceKind() == TextStateKind.Segment)
                    {
                        _segment.hjsd();
                        if (_segment.TextEditOptions != null && _segment.TextEditOptions.ToAttemptGetUnderlineFromSource)
                        {
                            TryApplyUnderline(GetUnderlineOn());
                        }

                        // Removal and addition of the underline in the glyph source happen after
                        // any source-based attempt from TryApplyUnderline.
                        _glyphSource.cijw();
                    }
                }
                else
                {
                    IsUnderlineSet = true;
                    SetUnderlineOn(value);

                    // If the current textstate is in "LowLevel" mode, then the changes should be applied
                    // directly to the "TextSegment".
                    if (GetSourceKind() == TextStateKind.Segment)
                    {
                        _segment.hjsd();
                        if (_segment.TextEditOptions != null && _segment.TextEditOptions.ToAttemptGetUnderlineFromSource)
                        {
                            TryApplyUnderline(GetUnderlineOn());
                        }

                        _glyphSource.ciju(true);
                    }
                }
            }
        }

        /// <summary>
        /// Returns true when the source text is already underlined. Otherwise it looks for an
        /// underline rectangle among path operators, and if one is found, applies decorate to it
        /// and returns true. When neither holds it returns false.
        /// </summary>
        internal bool TryApplyUnderline(bool decorate)
        {
            var isSourceUnderlined = _glyphSource.cino();
            if (!isSourceUnderlined)
            {
                // Try to get the underline from path operators
                var rect = default(Rectangle);
                if (_glyphSource.cimr(out rect))
                {
                    _glyphSource.cimu(rect, decorate);
                    return true;
                }
            }

            return isSourceUnderlined;
        }

        /// <summary>
        ///     <para>Gets or sets the option to draw
        ///     the <see cref="TextFragment.Text" /> as strikethrough.</para>
        /// </summary>
        /// <value>
        ///     <para>The option to use strikethrough effect.</para>
        /// </value>
        public virtual bool StrikeOut
        {
            // Works like the Underline getter, but the operator scan is not gated by the edit
            // options; it needs only a segment and a glyph source.
            get
            {
                if (GetSourceKind() == TextStateKind.Segment)
                {
                    if (IsStrikeOutSet)
                    {
                        return GetStrikeOutOn();
                    }

                    if (_segment != null && _glyphSource != null)
                    {
                        // Get all operators
                        var operators = _glyphSource.cimy(_updateScope.cjuu(), false);

                        // Get the operator which is responsible to draw our text
                        if (_glyphSource.cimw(operators) != null)
                        {
                            SetStrikeOutOn(true);
                        }
                    }
                }

                return GetStrikeOutOn();
            }

            // As with Underline, false clears the explicit flag instead of recording false, and
            // the bound segment has its strike-out removed.
            set
            {
                if (!value)
                {
                    IsStrikeOutSet = false;
                    SetStrikeOutOn(value);

                    // If the current textstate is in "LowLevel" mode, then the changes should be applied
                    // directly to the "TextSegment".
                    if (GetSourceKind() == TextStateKind.Segment)
                    {
                        _segment.hjsd();
                        _glyphSource.cijq();
                    }
                }
                else
                {
                    IsStrikeOutSet = true;
                    SetStrikeOutOn(value);

                    // If the current textstate is in "LowLevel" mode, then the changes should be applied
                    // directly to the "TextSegment".
                    if (GetSourceKind() == TextStateKind.Segment)
                    {
                        _segment.hjsd();
                        _glyphSource.cijp(true);
                    }
                }
            }
        }

        /// <summary>
        ///     <para>Gets or sets the background color.</para>
        /// </summary>
        /// <value>The background color.</value>
        public virtual Color BackgroundColor
        {
            // In segment mode an explicit background wins. Otherwise, when the edit options allow
            // source lookup, the color is taken from the background operator found among the text
            // operators and stored.
            get
            {
                // If the current textstate is in "LowLevel" mode, then the value is taken
                // directly from the "TextSegment".
                if (GetSourceKind() == TextStateKind.Segment)
                {
                    if (IsBackgroundColorSet)
                    {
                        return GetBackgroundColorValue();
                    }

                    if (_segment != null && _segment.TextEditOptions != null && _segment.TextEditOptions.ToAttemptGetUnderlineFromSource && _glyphSource != null)
                    {
                        TextOperation backgroundOperator = null;
                        var operators = _glyphSource.cimy(_updateScope.cjuu(), false);
                        backgroundOperator = _glyphSource.cimx(operators);
                        if (backgroundOperator != null)
                        {
                            SetBackgroundColorValue(GetColorFromOperators(backgroundOperator.eiqz().cpul().cdik()));
                        }
                    }
                }

                return GetBackgroundColorValue();
            }
            // Color.Empty means removal: it clears the flag and, when bound, removes the
            // background from the glyph source. Any other color is flagged and sent converted by
            // component count, with the same whole-text check before hjsd() as the color setters.
            set
            {
                if (value == Color.Empty)
                {
                    this.IsBackgroundColorSet = false;
                    SetBackgroundColorValue(value);

                    // If the current textstate is in "LowLevel" mode, then the changes should be applied
                    // directly to the "TextSegment".
                    if (GetSourceKind() != TextStateKind.Segment) return;
                    if (_segment.StartCharIndex != 0 || _segment.EndCharIndex != _glyphSource.cihz().fcti().Length - 1)
                    {
                        _segment.hjsd();
                    }
                    _glyphSource.cikg();
                    return;
                }

                this.IsBackgroundColorSet = true;
                SetBackgroundColorValue(value);

                // If the current textstate is in "LowLevel" mode, then the changes should be applied
                // directly to the "TextSegment".
                if (this.GetSourceKind() != TextStateKind.Segment) return;
                if (_segment.StartCharIndex != 0 || _segment.EndCharIndex != _glyphSource.cihz().fcti().Length - 1)
                {
                    _segment.hjsd();
                }
                _glyphSource.cikh(ToColorSpaceValue(value), true);
            }
        }

        private static void AddStyle(FontStyles pattern, ref FontStyles fontStyle)
        {
            fontStyle |= pattern;
        }

        /// <summary>
        ///     <para>Gets or sets the font style.</para>
        /// </summary>
        /// <value>The font style.</value>
        public virtual FontStyles FontStyle
        {
            // When no style was assigned, it is inferred in this order: stored bold or italic
            // bits, then the font's ForceBold and Italic flags, then a font dictionary entry below
            // -1 (italic), then substrings of the font name. Fill-then-stroke rendering counts as
            // bold as a last resort. A FontNotFoundException anywhere gives Regular.
            get
            {
                if (IsFontStyleSet)
                {
                    return GetFontStyles();
                }
                try
                {
                    // Style bits stored without the flag, for example by SetFontStyles directly,
                    // still count when they include Bold or Italic.
                    if ((GetFontStyles() & FontStyles.Bold) != 0 || (GetFontStyles() & FontStyles.Italic) != 0)
                    {
                        return GetFontStyles();
                    }

                    FontStyles fs = FontStyles.Regular;
                    // A state with no font assigned has nothing to inspect and reports Regular.
                    if (!IsFontSet)
                    {
                        return fs;
                    }

                    if (this.Font.hisp() != null)
                    {
                        if ((this.Font.hisp().__ne2fdc9cede878428d4c62329() & FontFlags.ForceBold) != 0)
                        {
                            FontStyles pst = FontStyles.Bold;
                            AddStyle(pst, ref fs);
                        }
                        if ((this.Font.hisp().__ne2fdc9cede878428d4c62329() & FontFlags.Italic) != 0)
                        {
                            FontStyles pst = FontStyles.Italic;
                            AddStyle(pst, ref fs);
                        }
                    }
                    // The dictionary entry is checked only when the flags found no style. A value
                    // of -12, for example, adds Italic.
                    if (fs == FontStyles.Regular && this.Font.hiso() != null)
                    {
                        FontDictionary fontDictionary = this.Font.hiso().__ne1c172f057e0db56f4423710() as FontDictionary;
                        if (fontDictionary != null && fontDictionary.cuzc().__na3f46501a20c008930402a5a(ResourceStrings.gjzz(1336774886)) && fontDictionary.cuzc()[ResourceStrings.gjzz(1336774886)].GetBinding().__nf1bd5ed2596193d461c427e2() < -1d)
                        {
                            AddStyle(FontStyles.Italic, ref fs);
                        }
                    }
                    // The name checks run even after flags found a style, so a name match can add
                    // Bold to an italic result.
                    string fontName = this.Font.FontName;
                    if (fontName.Contains(ResourceStrings.gjzz(1336777065)) || fontName.Contains(ResourceStrings.gjzz(1336903645)))
                    {
                        AddStyle(FontStyles.Bold, ref fs);
                    }
                    if (fontName.Contains(ResourceStrings.gjzz(1336870345)) || fontName.Contains(ResourceStrings.gjzz(1336903675)) || fontName.Contains(ResourceStrings.gjzz(1336685992)) || fontName.Contains(ResourceStrings.gjzz(1336874571)))
                    {
                        AddStyle(FontStyles.Italic, ref fs);
                    }
                    // Once any style has been found from flags, dictionary or name, it is returned
                    // without looking at the rendering mode.
                    if (fs != 0)
                    {
                        return fs;
                    }

                    // Text drawn with the fill-then-stroke mode is reported as bold. A diagnostic
                    // with the segment's text and position is logged on the page.
                    if (IsRenderingModeSet && this.RenderingMode == TextRenderingMode.FillThenStrokeText)
                    {
                        AddStyle(FontStyles.Bold, ref fs);

                        if (_segment != null && _segment.hjsj() != null)
                        {
                            Page page = _segment.hjsj().ciic().cdjm() as Page;
                            if (page != null)
                            {
                                string diagnosticMessage = string.Format(ResourceStrings.gjzz(1336060972), _segment.Text, _segment.Position);
                                page.hhpy(diagnosticMessage);
                            }
                        }
                    }
                    return fs;
                }
                catch (FontNotFoundException)
                {
                    return FontStyles.Regular;
                }
            }

            // Flags and stores the style. When a font is set, it looks up a font with the current
            // font's name (passed through nit.djhp) in the requested style and keeps the embedding
            // setting. A PdfException keeps the old font. When bound, it asks the glyph source for
            // synthetic bold or italic where the font lacks them. Any exception after the style is
            // stored ends the setter silently.
            set
            {
                IsFontStyleSet = true;
                SetFontStyles(value);
                try
                {
                    if (!IsFontSet) { return; }
                    Font fnt = null;
                    try
                    {
                        fnt = FontRepository.FindFont(nit.djhp(Font.FontName), value);
                        if (fnt != null)
                        {
                            fnt.IsEmbedded = this.Font.IsEmbedded;
                            // Assigning through Font re-binds the segment, clears cached widths
                            // and raises font-changed handlers. The style is then stored again
                            // after that assignment.
                            this.Font = fnt;
                            SetFontStyles(value);
                        }
                    }
                    catch (PdfException)
                    {
                    }

                    // If the current textstate is in "LowLevel" mode, then the changes should be applied
                    // directly to the "TextSegment".
                    if (GetSourceKind() != TextStateKind.Segment) return;

                    // Synthetic styling is requested only for the parts the font's own flags do
                    // not provide. A ForceBold font asked for Bold | Italic gets italic only.
                    var bold = false; var italic = false;
                    if (((value & FontStyles.Bold) != 0) && ((Font.hisp().__ne2fdc9cede878428d4c62329() & FontFlags.ForceBold) == 0))
                    {
                        bold = true;
                    }
                    if (((value & FontStyles.Italic) != 0) && ((Font.hisp().__ne2fdc9cede878428d4c62329() & FontFlags.Italic) == 0))
                    {
                        italic = true;
                    }
                    // A single cilu call with the combined styles covers the case where both are
                    // needed. Nothing is sent when neither is missing.
                    if (bold & italic)
                    {
                        _segment.hjsd();
                        _glyphSource.cilu(FontStyles.Bold | FontStyles.Italic);
                    }
                    else if (bold)
                    {
                        _segment.hjsd();
                        _glyphSource.cilu(FontStyles.Bold);
                    }
                    else if (italic)
                    {
                        _segment.hjsd();
                        _glyphSource.cilu(FontStyles.Italic);
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        ///     <para>Gets or sets the horizontal alignment.</para>
        /// </summary>
        /// <value>The horizontal alignment.</value>
        public virtual HorizontalAlignment HorizontalAlignment
        {
            // Alignment is only stored and flagged. It is never pushed into a bound segment.
            get { return _horizontalAlignment; }
            set
            {
                IsHorizontalAlignmentSet = true;
                _horizontalAlignment = value;
            }
        }

        internal virtual VerticalAlignment GetVerticalAlignment() { return _verticalAlignment; }

        /// <summary>
        /// Stores and flags the value. ApplyChangesFrom uses this setter to copy vertical
        /// alignment.
        /// </summary>
        internal virtual void SetVerticalAlignment(VerticalAlignment value)
        {
            IsVerticalAlignmentSet = true;
            _verticalAlignment = value;
        }

        internal Color GetForegroundColorValue() { return _foregroundColor; }
        internal void SetForegroundColorValue(Color value) { _foregroundColor = value; }

        internal Color GetStrokingColorValue() { return _strokingColor; }
        internal void SetStrokingColorValue(Color value) { _strokingColor = value; }

        internal float GetHorizontalScaleValue() { return _horizontalScaling; }
        internal void SetHorizontalScaleValue(float value) { _horizontalScaling = value; }

        public virtual CoordinateOrigin CoordinateOrigin
        {
            get { return _coordinateOrigin; }
            set { _coordinateOrigin = value; }
        }

        internal double GetBaselineOffset() { return _baselineOffset; }
        internal void SetBaselineOffset(double value) { _baselineOffset = value; }

        internal double GetBaselineShift() { return _baselineShift; }
        internal void SetBaselineShift(double value) { _baselineShift = value; }

        internal TabLeaderType GetTabLeaderType() { return _tabLeaderType; }
        internal void SetTabLeaderType(TabLeaderType value) { _tabLeaderType = value; }

        /// <summary>
        /// Raw access to the explicit-value bitmask. Invisibility is tracked separately and is not
        /// included.
        /// </summary>
        internal int GetFlagBits() { return _states; }
        internal void SetFlagBits(int value) { _states = value; }

        /// <summary>
        /// Width in text space: the font width of the string, plus CharacterSpacing times the
        /// character count, times HorizontalScaling / 100, plus each kerning entry whose key is
        /// below the length. For example, width 20 for "abcd" with spacing 0.5 gives 22, scaling 90
        /// gives 19.8, and kerning {2: -0.3, 5: -1} adds only -0.3 for 19.5. Kerning is added after
        /// scaling, so it is not scaled.
        /// </summary>
        private double MeasureStringCore(string textOut, bool skipSkewCoeff)
        {
            // Widths are cached per exact string. ClearMeasures drops the cache when size, font,
            // character spacing, scaling, sub/superscript or kerning change, and a cached width
            // returns before any font is used.
            Dictionary<string, double> dictionary = GetMeasuresDictionary();
            double measure;
            if (dictionary.TryGetValue(textOut, out measure)) return measure;

            double result;
            if (this.GetSourceKind() == TextStateKind.Segment)
            {
                // Bound states measure with the font program at the size taken from the layout
                // metrics.
                var unitOutFontMeasure = Font.hiso().__nb9ae26e1c9c429a4a76678d4(textOut, (double)FontSize);
                if (!skipSkewCoeff && IsFontStyleSet && (this.GetFontStyles() & FontStyles.Italic) != FontStyles.Regular)
                {
                    var lastLetterUnitMeasure = Font.hiso().__nb9ae26e1c9c429a4a76678d4(textOut[textOut.Length - 1].ToString(), (double)this.FontSize);
                    result = unitOutFontMeasure + (lastLetterUnitMeasure * 0.0);
                }
                else
                {
                    result = unitOutFontMeasure;
                }
            }
            else
            {
                // For free states, when TextTransformer.bwum returns a transformer, the text is
                // converted using the segment's language behaviour, or Default when there is no
                // segment, before it is measured.
                var latinTransf = TextTransformer.bwum(textOut);
                var unitOutFontMeasure = 0.0;
                if (latinTransf != null)
                {
                    var behavior = TextEditOptions.LanguageTransformation.Default;
                    if (_segment != null && _segment.TextEditOptions != null)
                    {
                        behavior = _segment.TextEditOptions.LanguageTransformationBehavior;
                    }

                    var latinStr = latinTransf.__n3e27e92880351d12ee203517(textOut, true, behavior);

                    unitOutFontMeasure =
                        Font.hisp().__n1aac957abf4c57307fde1e03().GetParameter(latinStr, FontSize);
                }
                else
                {
                    // Fonts whose hisp() object is a ConvertOptions are measured glyph by glyph
                    // through MeasureGlyphWidths. Others use the metrics object's GetParameter at
                    // FontSize.
                    if (Font.hisp() is ConvertOptions)
                    {
                        unitOutFontMeasure = MeasureGlyphWidths(textOut, FontSize);
                    }
                    else
                    {
                        unitOutFontMeasure =
                            Font.hisp().__n1aac957abf4c57307fde1e03().GetParameter(textOut, FontSize);
                    }
                }

                if (!skipSkewCoeff && IsFontStyleSet && (this.GetFontStyles() & FontStyles.Italic) != FontStyles.Regular)
                {
                    var lastLetterUnitMeasure =
                        Font.hisp().__n1aac957abf4c57307fde1e03().GetParameter(
                            textOut[textOut.Length - 1].ToString(), FontSize);
                    result = unitOutFontMeasure + (lastLetterUnitMeasure * 0.0);
                }
                else
                {
                    result = unitOutFontMeasure;
                }
            }
            // Take character spacing TC (Tc) into account
            result += CharacterSpacing * textOut.Length;
            //  Calculate the string text size
            double stringSizeValue = result * HorizontalScaling / 100.0;
            // Add the kerning adjustments that fall inside the string
            if (GetKerningAdjustments() != null)
            {
                foreach (KeyValuePair<int, double> tdOperatorParameter in GetKerningAdjustments())
                {
                    // Keys at or beyond the string length are skipped. A key of 4 is ignored for a
                    // four-character string.
                    if (textOut.Length <= tdOperatorParameter.Key) continue;
                    stringSizeValue += tdOperatorParameter.Value;
                }
            }
            // Store calculated value in string width dictionary
            dictionary[textOut] = stringSizeValue;
            // Return calculated value
            return stringSizeValue;
        }

        /// <summary>
        /// Sums a per-glyph width in thousandths of the font size, then scales it. For example, two
        /// glyphs that each contribute 500 at size 12 give 1000 * 12 / 1000 = 12.
        /// </summary>
        private double MeasureGlyphWidths(string textOut, double fontSize)
        {
            var code = ToCodePoints(textOut);
            var len = 0.0;
            for (var i = 0; i < code.Length; i++)
            {
                var cid = Font.hisp().__nd3b352849a7ab80e5ee13020().__n47415b314eced6ffa2454b49(code[i]);
                // A code point with no glyph mapping uses the glyph from bof.asgl() instead of
                // being dropped.
                if (cid == null) { cid = bof.asgl(); }
                len += Font.hisp().__n1aac957abf4c57307fde1e03().Magnitude(cid) / Font.hisp().__n1aac957abf4c57307fde1e03().GetFlags() * 1000;
            }

            return len * fontSize / 1000.0;
        }

        /// <summary>
        /// Converts UTF-16 text to code points. A surrogate pair becomes one entry, and a lone
        /// surrogate, which makes ConvertToUtf32 throw, is kept as its raw UTF-16 unit. For
        /// example, "a" followed by U+1F600 gives two entries from three chars.
        /// </summary>
        private static uint[] ToCodePoints(string s)
        {
            uint c;
            var res = new List<uint>();
            for (var i = 0; i < s.Length; i++)
            {
                try
                {
                    var c0 = Char.ConvertToUtf32(s, i);
                    c = (uint)c0;
                    // A code point above 0xFFFF took two chars, so the low surrogate is skipped.
                    if (c > 0xFFFF)
                    {
                        i++;
                    }
                    res.Add(c);
                }
                catch (Exception ex)
                {
                    // The exception is passed to DoubleComparer.fjdh, and conversion continues
                    // with the next char.
                    res.Add(s[i]);
                    DoubleComparer.fjdh(ex);
                }
            }
            return res.ToArray();
        }

        /// <summary>
        ///     <para>Measures string size with current text state parameters.</para>
        /// </summary>
        /// <param name="str">String to measure.</param>
        /// <category>Utilities</category>
        /// <returns>Value of the string measured.</returns>
        public virtual double MeasureString(string str)
        {
            // Passes true for skipSkewCoeff, so public measurements bypass the italic branch of
            // MeasureStringCore.
            return MeasureStringCore(str, true);
        }

        /// <summary>
        /// Uses the stored size field rather than the FontSize property, which in segment mode
        /// reads the layout metrics.
        /// </summary>
        public double MeasureHeight(char character)
        {
            return Font.hiso().__nabd3db69670ed72d48ac07dd(character, this.GetFontSizeValue());
        }

        /// <summary>
        /// Returns the font size at which str fills the rectangle's width, measuring at size 1. For
        /// example, a width of 200 and a unit width of 40 give 5. A zero unit width is treated as 1
        /// so the division never divides by zero.
        /// </summary>
        internal virtual double GetScaleToFit(string str, Rectangle RetSize)
        {
            double strWidth;
            if (this.GetSourceKind() == TextStateKind.Segment)
            {
                strWidth = Font.hiso().__nb9ae26e1c9c429a4a76678d4(str, 1.0);
            }
            else
            {
                strWidth = Font.hisp().__n1aac957abf4c57307fde1e03().GetParameter(str, 1.0);
            }

            return RetSize.Width / (strWidth == 0 ? 1 : strWidth);
        }

        internal bool IsDefaultStyle()
        {
            // A null font or the default name, size 10 or 0, no spacing, a black foreground, no
            // background and no explicit style, underline or strike-out count as default.
            // WriteXml then writes no element at all.
            return (Font == null || Font.FontName == ResourceStrings.gjzz(1336670982)) && (FontSize == 10 || FontSize == 0) && CharacterSpacing == 0 && ForegroundColor.hcrs(Color.Black) && LineSpacing == 0 && WordSpacing == 0 && IsFontStyleSet == false
                && !IsUnderlineSet && !IsStrikeOutSet && (BackgroundColor == null || BackgroundColor.hcrs(Color.Empty));
        }
        /// <summary>
        /// Writes one element whose attributes hold the explicitly set values, read through the
        /// public getters so that bound states report segment values. A default-looking state
        /// writes nothing.
        /// </summary>
        internal void WriteXml(XmlTextWriter writer, string attributeName)
        {
            if (IsDefaultStyle()) { return; }
            writer.WriteStartElement(attributeName);
            if (this.IsFontSet)
            {
                writer.WriteAttributeString(ResourceStrings.gjzz(1336931016), this.Font.FontName);
            }

            if (this.IsFontSizeSet)
            {
                float fs;
                writer.WriteAttributeString(ResourceStrings.gjzz(1336273375), (fs = (float)this.FontSize).ToString());
            }

            if (this.IsCharacterSpacingSet)
            {
                float fs;
                writer.WriteAttributeString(ResourceStrings.gjzz(1336272908), (fs = (float)this.CharacterSpacing).ToString());
            }

            // Foreground and background are written by value rather than by flag: foreground when
            // it is not black, and background when present and not Color.Empty.
            if (!this.ForegroundColor.hcrs(Color.Black))
            {
                writer.WriteAttributeString(ResourceStrings.gjzz(1336061346), this.ForegroundColor.ToString());
            }

            if (BackgroundColor != null && !this.BackgroundColor.hcrs(Color.Empty))
            {
                writer.WriteAttributeString(ResourceStrings.gjzz(1336426144), this.BackgroundColor.ToString());
            }

            if (this.IsLineSpacingSet)
            {
                float fs;
                writer.WriteAttributeString(ResourceStrings.gjzz(1336236227), (fs = (float)this.LineSpacing).ToString());
            }

            if (this.IsWordSpacingSet)
            {
                float fs;
                writer.WriteAttributeString(ResourceStrings.gjzz(1336273307), (fs = (float)this.WordSpacing).ToString());
            }

            if (this.IsFontStyleSet)
            {
                // The style is written as its integer value, and ReadXml casts that integer back
                // to FontStyles.
                writer.WriteAttributeString(ResourceStrings.gjzz(1336061276), Convert.ToInt32(GetFontStyles()).ToString());
            }

            if (this.IsUnderlineSet)
            {
                writer.WriteAttributeString(ResourceStrings.gjzz(1336370101), this.Underline.ToString());
            }

            if (this.IsStrikeOutSet)
            {
                writer.WriteAttributeString(ResourceStrings.gjzz(1336370085), this.StrikeOut.ToString());
            }

            writer.WriteEndElement();
        }

        /// <summary>
        /// Reads the attributes written by WriteXml through the public setters, so each recognised
        /// attribute ends up flagged. Unknown attribute names are ignored. It then walks child
        /// nodes until something other than a tab-stop element is found.
        /// </summary>
        internal void ReadXml(XmlReader reader)
        {
            // first read the attributes
            int count = reader.AttributeCount;
            for (int i = 0; i < count; i++)
            {
                reader.MoveToAttribute(i);
                String configValue = reader.Name;
                if (configValue == ResourceStrings.gjzz(1336931016))
                {
                    // Looks up the font by name alone, without a style.
                    this.Font = FontRepository.FindFont(reader.Value);
                }
                else if (configValue == ResourceStrings.gjzz(1336273375))
                {
                    this.FontSize = Convert.ToSingle(reader.Value);
                }
                else if (configValue == ResourceStrings.gjzz(1336272908))
                {
                    this.CharacterSpacing = Convert.ToSingle(reader.Value);
                }
                else if (configValue == ResourceStrings.gjzz(1336426144))
                {
                    this.BackgroundColor = Color.Parse(reader.Value);
                }
                else if (configValue == ResourceStrings.gjzz(1336061346))
                {
                    this.ForegroundColor = Color.Parse(reader.Value);
                }
                else if (configValue == ResourceStrings.gjzz(1336273307))
                {
                    this.WordSpacing = Convert.ToSingle(reader.Value);
                }
                else if (configValue == ResourceStrings.gjzz(1336236227))
                {
                    this.LineSpacing = Convert.ToSingle(reader.Value);
                }
                else if (configValue == ResourceStrings.gjzz(1336061276))
                {
                    this.FontStyle = (FontStyles)Convert.ToInt32(reader.Value);
                }
                else if (configValue == ResourceStrings.gjzz(1336370101))
                {
                    this.Underline = Convert.ToBoolean(reader.Value);
                }
                else if (configValue == ResourceStrings.gjzz(1336370085))
                {
                    StrikeOut = Convert.ToBoolean(reader.Value);
                }
            }
            // read inner formatted text nodes
            bool skipRead = false;
            // Node types not handled in the switch, such as whitespace, fall through, and the loop
            // reads the next node.
            while (skipRead || reader.Read())
            {
                skipRead = false;
                switch (reader.NodeType)
                {
                    case XmlNodeType.Element:
                        {
                            if (reader.Name == ResourceStrings.gjzz(1336061260))
                            {
                                // Reaching this element requires the state to be a
                                // TextFragmentState. Otherwise the cast throws
                                // InvalidCastException.
                                var temp = (TextFragmentState)this;
                                temp.hjjw(new TabStops());
                                temp.TabStops.hjan(reader);
                                // set flag to skip reading - since we have read to next element tag
                                reader.Read();
                                reader.Read();
                                reader.Read();
                                reader.Read();
                                // Without this flag the while condition would call Read and step
                                // past the node the four reads above landed on.
                                skipRead = true;
                            }
                            else
                            {
                                // Any other element ends reading, and the reader stays on it for
                                // the caller.
                                return;
                            }
                            break;
                        }
                    case XmlNodeType.Text:
                    case XmlNodeType.EndElement:
                        {
                            // return the control as we have read to the end of the config
                            return;
                        }
                }
            }
        }

        /// <summary>
        /// Creates the copy of TextState.
        /// </summary>
        /// <returns>Returns the copy of TextState.</returns>
        internal virtual TextState Clone()
        {
            // Builds an unbound copy, so the clone's setters never touch a segment. Only flagged
            // values are copied, and they go through the clone's properties, which flag them there
            // too.
            var result = new TextState();
            // Check for each state if it was set, so if it was, copy it's value to the result state
            if (IsFontSet)
            {
                result.Font = GetFont();
            }
            if (IsFontSizeSet)
            {
                result.FontSize = FontSize;
            }
            if (IsCharacterSpacingSet)
            {
                result.CharacterSpacing = GetCharacterSpacingValue();
            }
            if (IsForegroundColorSet)
            {
                result.ForegroundColor = _foregroundColor;
            }
            if (IsStrokingColorSet)
            {
                result.StrokingColor = _strokingColor;
            }
            if (IsLineSpacingSet)
            {
                result.LineSpacing = GetLineSpacingValue();
            }
            if (IsHorizontalScalingSet)
            {
                result.HorizontalScaling = _horizontalScaling;
            }
            if (IsWordSpacingSet)
            {
                result.WordSpacing = GetWordSpacingValue();
            }
            if (IsFontStyleSet)
            {
                result.FontStyle = GetFontStyles();
            }
            if (IsBackgroundColorSet)
            {
                result.BackgroundColor = GetBackgroundColorValue();
            }
            if (IsUnderlineSet)
            {
                result.Underline = GetUnderlineOn();
            }
            if (IsStrikeOutSet)
            {
                result.StrikeOut = GetStrikeOutOn();
            }
            if (IsInvisibilitySet)
            {
                result.Invisible = GetInvisibleOn();
            }
            if (IsRenderingModeSet)
            {
                result.RenderingMode = GetRenderingMode();
            }
            if (IsHorizontalAlignmentSet)
            {
                result.HorizontalAlignment = _horizontalAlignment;
            }
            if (IsSubSuperscriptSet)
            {
                // _isSup is copied first. Tracing a source at 6.996 with Superscript on: the
                // clone's FontSize is 6.996, and Superscript = true restores 12 and shrinks back
                // to 6.996. Without the copy, the setter would shrink 6.996 again to about 4.08.
                result._isSup = _isSup;
                result.Superscript = Superscript;
                result.Subscript = Subscript;
            }

            return result;
        }

        /// <summary>
        /// Fills font, size, foreground color and line spacing from state when this state lacks
        /// them. The values are assigned through the properties, so afterwards all four are flagged
        /// here, even if state had them unset.
        /// </summary>
        internal void FillMissingFrom(TextState state)
        {
            if (!this.IsFontSet)
            {
                this.Font = state.Font;
            }

            if (!this.IsFontSizeSet)
            {
                this.FontSize = state.FontSize;
            }

            if (!this.IsForegroundColorSet)
            {
                this.ForegroundColor = state.ForegroundColor;
            }

            if (!this.IsLineSpacingSet)
            {
                this.LineSpacing = state.LineSpacing;
            }
        }
    }
}
