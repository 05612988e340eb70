using System;
using DraneZo.Text;

namespace DraneZo.LogicalStructure
{
    /// <summary>
    /// Style of the text, which may be contained in the paragraph, section or caption
    /// </summary>
    public class StructureTextState
    {
        /// <summary>
        /// Every field is nullable or a reference, and null means "not set here". A state can then
        /// hold only the values one structure element overrides. MergeFrom fills the rest from
        /// another state, and ToTextState leaves them at the TextState defaults.
        /// </summary>
        private Font _font;
        private float? _fontSize;
        private FontStyles? _fontStyle;
        private Color _foregroundColor;
        private Color _backgroundColor;
        private bool? _underline;
        private bool? _strikeOut;
        private bool? _superscript;
        private bool? _subscript;
        private float? _horizontalScaling;
        private float? _lineSpacing;
        private float? _characterSpacing;
        private float? _wordSpacing;
        private MarginInfo _marginInfo;
        private HorizontalAlignment? _horizontalAlignment;
        private VerticalAlignment? _verticalAlignment;
        private bool? _flagOne;
        private bool? _flagTwo;
        private bool? _flagThree;
        private bool? _flagFour;

        /// <summary>
        /// All twenty values start unset. MergeFrom fills only null values, so a non-null start
        /// value here would block inheritance for that value.
        /// </summary>
        internal StructureTextState()
        {
            _font = null;
            _fontSize = null;
            _fontStyle = null;
            _foregroundColor = null;
            _backgroundColor = null;
            _underline = null;
            _strikeOut = null;
            _superscript = null;
            _subscript = null;
            _horizontalScaling = null;
            _lineSpacing = null;
            _characterSpacing = null;
            _wordSpacing = null;
            _marginInfo = null;
            // Alignment and the four flags have no public property, so they are reset through
            // their internal setters to the same null start.
            SetHorizontalAlignment(null);
            SetVerticalAlignment(null);
            SetFlagOne(null);
            SetFlagTwo(null);
            SetFlagThree(null);
            SetFlagFour(null);
        }

        /// <summary>
        /// Font, which used in the markup
        /// </summary>
        public Font Font
        {
            get { return _font; }

            set { _font = value; }
        }

        /// <summary>
        /// Font size, which used in the markup
        /// </summary>
        public float? FontSize
        {
            get { return _fontSize; }

            set { _fontSize = value; }
        }

        /// <summary>
        /// Font style, which used in the markup
        /// </summary>
        public FontStyles? FontStyle
        {
            get { return _fontStyle; }

            set { _fontStyle = value; }
        }

        /// <summary>
        /// Foreground color, which used in the markup
        /// </summary>
        public Color ForegroundColor
        {
            get { return _foregroundColor; }

            set { _foregroundColor = value; }
        }

        /// <summary>
        /// Background color, which used in the markup
        /// </summary>
        public Color BackgroundColor
        {
            get { return _backgroundColor; }

            set { _backgroundColor = value; }
        }

        /// <summary>
        /// Determine either text should be underlined or not. It is used Page.Save and Page.Show methods
        /// </summary>
        public bool? Underline
        {
            get { return _underline; }

            set { _underline = value; }
        }

        /// <summary>
        /// Determine either text should be strikeouted or not. It is used Page.Save and Page.Show methods
        /// </summary>
        public bool? StrikeOut
        {
            get { return _strikeOut; }

            set { _strikeOut = value; }
        }

        /// <summary>
        /// Determine either text should be superscripted or not
        /// </summary>
        public bool? Superscript
        {
            get { return _superscript; }

            set { _superscript = value; }
        }

        /// <summary>
        /// Determine either text should be subscripted or not
        /// </summary>
        public bool? Subscript
        {
            get { return _subscript; }

            set { _subscript = value; }
        }

        /// <summary>
        /// Horizontal scaling of the text. In most cases this value is 100. 
        /// If set to something more or less than 100, each character of the text will be wider or narrower than usual, respectively.
        /// If set to 2, characters of a text will be 2 times wider than usual. This parameter is valid for Buildin fonts only.
        /// </summary>
        public float? HorizontalScaling
        {
            get { return _horizontalScaling; }

            set { _horizontalScaling = value; }
        }

        /// <summary>
        /// Determines the vertical distance between the baselines of adjacent lines of text.
        /// </summary>
        public float? LineSpacing
        {
            get { return _lineSpacing; }

            set { _lineSpacing = value; }
        }

        /// <summary>
        /// Character spacing is a text rendering parameter that is used by the PDF text showing operators Tj, TJ, and '. 
        /// Character spacing parameter is represented by the operator "Tc". Character spacing is measured in unscaled text space units.
        /// When float values are used they are assumed to be in unit measure. If integers are used they are assumed to be in point measure("unit"s * 72 / resolution). 
        /// Notice that the rendering also depends on "Horizontal Scaling" " factor that is calculated from the attribute "Horizontal Scaling".
        /// In most cases the value to be used is 100. If set to something more than 100 the text will be wider, if set to something less than 100, the text will be narrower."
        /// The values of this operator can be set from -32767 to 32767.
        /// </summary>
        public float? CharacterSpacing
        {
            get { return _characterSpacing; }

            set { _characterSpacing = value; }
        }

        /// <summary>
        /// Word spacing is a text rendering parameter that is used by the PDF text showing operators Tj and '. Word spacing parameter is represented by the operator "Tw". 
        /// Character spacing is measured in unscaled text space units. 
        /// When float values are used they are assumed to be in unit measure. If integers are used they are assumed to be in point measure("unit"s * 72 / resolution).
        /// Notice that the rendering also depends on "Horizontal Scaling" " factor that is calculated from the attribute "Horizontal Scaling".
        /// In most cases the value to be used is 100. If set to something more than 100 the text will be wider, if set to something less than 100, the text will be narrower."
        /// The values of this operator can be set from -32767 to 32767.
        /// </summary>
        public float? WordSpacing
        {
            get { return _wordSpacing; }

            set { _wordSpacing = value; }
        }

        /// <summary>
        /// Page margins settings.
        /// </summary>
        [Obsolete("Use IAdjustPosition.AdjustPosition(PositionSettings positionSettings) method to set position settings")]
        public MarginInfo MarginInfo
        {
            get { return _marginInfo; }

            set { _marginInfo = value; }
        }

        /// <summary>
        /// Alignment and the flags take part in MergeFrom like the public values. ToTextState does
        /// not carry them over.
        /// </summary>
        internal HorizontalAlignment? GetHorizontalAlignment()
        {
            return _horizontalAlignment;
        }

        internal void SetHorizontalAlignment(HorizontalAlignment? value)
        {
            _horizontalAlignment = value;
        }

        internal VerticalAlignment? GetVerticalAlignment()
        {
            return _verticalAlignment;
        }

        internal void SetVerticalAlignment(VerticalAlignment? value)
        {
            _verticalAlignment = value;
        }

        internal bool? GetFlagOne()
        {
            return _flagOne;
        }

        internal void SetFlagOne(bool? value)
        {
            _flagOne = value;
        }

        internal bool? GetFlagTwo()
        {
            return _flagTwo;
        }

        internal void SetFlagTwo(bool? value)
        {
            _flagTwo = value;
        }

        internal bool? GetFlagThree()
        {
            return _flagThree;
        }

        internal void SetFlagThree(bool? value)
        {
            _flagThree = value;
        }

        internal bool? GetFlagFour()
        {
            return _flagFour;
        }

        internal void SetFlagFour(bool? value)
        {
            _flagFour = value;
        }

        /// <summary>
        /// Fills every value that is still unset from the state returned for the P element, so
        /// paragraph styling acts as the fallback. Values that are already set are kept.
        /// </summary>
        internal void InheritDefaults()
        {
            TextState temp = new TextState();
            MergeFrom(TextStateHelper.GetElementTextState(StructureTypeStandard.P));
        }

        /// <summary>
        /// Fill-only merge: a value is taken from dstState only where this state's value is null.
        /// The first state merged in wins, and later calls only fill the remaining gaps. Example:
        /// own FontSize 12 with dstState 10 stays 12; own null with dstState 10 becomes 10; both
        /// null stays null. A null dstState throws NullReferenceException as soon as any value here
        /// is still unset.
        /// </summary>
        internal void MergeFrom(StructureTextState dstState)
        {
            // Font, the colors and MarginInfo are taken by reference, because the getters return
            // the field itself. After the merge both states point at the same object.
            if (_font == null)
                _font = dstState.Font;
            if (_fontSize == null)
                _fontSize = dstState.FontSize;
            if (_fontStyle == null)
                _fontStyle = dstState.FontStyle;
            if (_foregroundColor == null)
                _foregroundColor = dstState.ForegroundColor;
            if (_backgroundColor == null)
                _backgroundColor = dstState.BackgroundColor;
            if (_underline == null)
                _underline = dstState.Underline;
            if (_strikeOut == null)
                _strikeOut = dstState.StrikeOut;
            if (_superscript == null)
                _superscript = dstState.Superscript;
            if (_subscript == null)
                _subscript = dstState.Subscript;
            if (_horizontalScaling == null)
                _horizontalScaling = dstState.HorizontalScaling;
            if (_lineSpacing == null)
                _lineSpacing = dstState.LineSpacing;
            if (_characterSpacing == null)
                _characterSpacing = dstState.CharacterSpacing;
            if (_wordSpacing == null)
                _wordSpacing = dstState.WordSpacing;
            if (_marginInfo == null)
                _marginInfo = dstState.MarginInfo;
            // Alignment and the flags follow the same fill-only rule, through the internal
            // accessors.
            if (GetHorizontalAlignment() == null)
                SetHorizontalAlignment(dstState.GetHorizontalAlignment());
            if (GetVerticalAlignment() == null)
                SetVerticalAlignment(dstState.GetVerticalAlignment());
            if (GetFlagOne() == null)
                SetFlagOne(dstState.GetFlagOne());
            if (GetFlagTwo() == null)
                SetFlagTwo(dstState.GetFlagTwo());
            if (GetFlagThree() == null)
                SetFlagThree(dstState.GetFlagThree());
            if (GetFlagFour() == null)
                SetFlagFour(dstState.GetFlagFour());
        }

        /// <summary>
        /// Builds a fresh TextState that holds only the values set here. Unset values keep whatever
        /// a new TextState starts with. MarginInfo, both alignments and the four flags are not
        /// transferred.
        /// </summary>
        internal TextState ToTextState()
        {
            TextState textState = new TextState();

            if (_font != null)
            {
                textState.Font = _font;
            }

            // Each cast from a nullable below runs only after HasValue is true, so none of them
            // can throw InvalidOperationException.
            if (_fontSize.HasValue)
            {
                textState.FontSize = (float)_fontSize;
            }

            if (_fontStyle.HasValue)
            {
                textState.FontStyle = (FontStyles)_fontStyle;
            }

            if (_foregroundColor != null)
            {
                textState.ForegroundColor = _foregroundColor;
            }

            if (_backgroundColor != null)
            {
                textState.BackgroundColor = _backgroundColor;
            }

            if (_underline.HasValue)
            {
                textState.Underline = (bool)_underline;
            }

            if (_strikeOut.HasValue)
            {
                textState.StrikeOut = (bool)_strikeOut;
            }

            if (_superscript.HasValue)
            {
                textState.Superscript = (bool)_superscript;
            }

            if (_subscript.HasValue)
            {
                textState.Subscript = (bool)_subscript;
            }

            if (_horizontalScaling.HasValue)
            {
                textState.HorizontalScaling = (float)_horizontalScaling;
            }

            if (_lineSpacing.HasValue)
            {
                textState.LineSpacing = (float)_lineSpacing;
            }

            if (_characterSpacing.HasValue)
            {
                textState.CharacterSpacing = (float)_characterSpacing;
            }

            if (_wordSpacing.HasValue)
            {
                textState.WordSpacing = (float)_wordSpacing;
            }

            return textState;
        }
    }
}
