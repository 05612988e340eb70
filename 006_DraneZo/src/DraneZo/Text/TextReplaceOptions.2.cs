/*
 * Two sealed option holders built on TextOptions: one configures text replacement, the other text
 * search. The replace options pair a scope with a bit-combinable adjustment mode plus spacing,
 * margin and font-size settings. The search options pair a regular-expression switch and a
 * rectangle with extraction switches. Their constructors fill in defaults so each instance starts
 * in a consistent state. Internal get/set pairs hold search regions, two flags and a stored count
 * that no public property exposes.
 */
using System;
using DraneZo;
using DraneZo.Text;


namespace DraneZo.Text
{
    #region Classes

    public sealed class TextReplaceOptions : TextOptions
    {
        #region Constructors

        /// <summary>
        /// Sets only the scope, so the adjustment keeps its field default of ShiftRestOfLine and
        /// the line spacing stays at 1.2.
        /// </summary>
        public TextReplaceOptions(Scope scope)
        {
            this.scope = scope;
        }

        /// <summary>
        /// Sets only the adjustment, so the scope keeps its default value of zero, which is
        /// REPLACE_FIRST.
        /// </summary>
        public TextReplaceOptions(ReplaceAdjustment adjustment)
        {
            this.adjustment = adjustment;
        }

        #endregion

        #region Properties

        public Scope ReplaceScope { get => scope; set => scope = value; }

        public ReplaceAdjustment ReplaceAdjustmentAction { get => adjustment; set => adjustment = value; }

        public double AdjustmentNewLineSpacing { get => newLineSpacing; set => newLineSpacing = value; }

        public double RightAdjustment { get => rightAdjustment; set => rightAdjustment = value; }

        public double LeftAdjustment { get => leftAdjustment; set => leftAdjustment = value; }

        public bool IgnoreParagraphs { get => ignoreParagraphs; set => ignoreParagraphs = value; }

        public Rectangle Rectangle { get => rectangle; set => rectangle = value; }

        public FontSizeAdjustment FontSizeAdjustmentAction { get => fontSizeAdjustment; set => fontSizeAdjustment = value; }

        #endregion

        #region Fields



        private Scope scope;
        /// <summary>
        /// This initializer runs before either constructor body, and the adjustment constructor
        /// then overwrites it.
        /// </summary>
        private ReplaceAdjustment adjustment = ReplaceAdjustment.ShiftRestOfLine;
        /// <summary>
        /// Defaults to 1.2 until a caller assigns AdjustmentNewLineSpacing.
        /// </summary>
        private double newLineSpacing = 1.2;
        private double rightAdjustment;
        private double leftAdjustment;
        private bool ignoreParagraphs;
        private Rectangle rectangle;
        private FontSizeAdjustment fontSizeAdjustment;





        #endregion

        #region Enums

        public enum FontSizeAdjustment
        {
            None = 0,
            ShrinkToFit = 1,
            ScaleToFill = 2,
        }

        /// <summary>
        /// Each member is a distinct power of two, so the modes combine bitwise. For example,
        /// AdjustSpaceWidth | ShiftRestOfLine gives 9, while None (0) sets no bit.
        /// </summary>
        [Flags]
        public enum ReplaceAdjustment
        {
            None = 0,
            AdjustSpaceWidth = 1,
            WholeWordsHyphenation = 2,
            IsFormFillingMode = 4,
            ShiftRestOfLine = 8,
        }

        public enum Scope
        {
            REPLACE_FIRST = 0,
            REPLACE_ALL = 1,
        }

        #endregion
    }

    public sealed class TextSearchOptions : TextOptions
    {
        #region Constructors

        public TextSearchOptions(bool isRegularExpressionUsed)
        {
            _isRegularExpressionUsed = isRegularExpressionUsed;
            // Uses Rectangle.Empty rather than leaving the field at its default value.
            _rectangle = DraneZo.Rectangle.Empty;
            this.SearchForTextRelatedGraphics = true;
            // The rectangle constructor sets the same two defaults (true and 250), so change both
            // constructors together.
            this.StoredGraphicElementsMaxCount = 250;
        }

        public TextSearchOptions(Rectangle rectangle)
        {
            _isRegularExpressionUsed = false;
            _rectangle = rectangle;
            this.SearchForTextRelatedGraphics = true;
            this.StoredGraphicElementsMaxCount = 250;
        }

        /// <summary>
        /// The chained constructor first forces the regular-expression flag to false, and this body
        /// then overwrites it, so the passed value wins.
        /// </summary>
        public TextSearchOptions(Rectangle rectangle, bool isRegularExpressionUsed) : this(rectangle)
        {
            _isRegularExpressionUsed = isRegularExpressionUsed;
        }

        #endregion

        #region Properties

        public bool IsRegularExpressionUsed { get => _isRegularExpressionUsed; set => _isRegularExpressionUsed = value; }

        public bool LimitToPageBounds { get => _limitToPageBounds; set => _limitToPageBounds = value; }

        public Rectangle Rectangle { get => _rectangle; set => _rectangle = value; }

        public bool UseFontEngineEncoding { get => _useFontEngineEncoding; set => _useFontEngineEncoding = value; }

        public bool IgnoreShadowText { get => _ignoreShadowText; set => _ignoreShadowText = value; }

        public bool LogTextExtractionErrors { get => _logTextExtractionErrors; set => _logTextExtractionErrors = value; }

        public bool IgnoreResourceFontErrors { get => _ignoreResourceFontErrors; set => _ignoreResourceFontErrors = value; }

        public bool SearchForTextRelatedGraphics { get => _searchForTextRelatedGraphics; set => _searchForTextRelatedGraphics = value; }

        public int StoredGraphicElementsMaxCount { get => _storedGraphicElementsMaxCount; set => _storedGraphicElementsMaxCount = value; }

        public bool SearchInAnnotations { get => _searchInAnnotations; set => _searchInAnnotations = value; }
       
        #endregion
        #region Fields


        private bool _isRegularExpressionUsed;
        private bool _limitToPageBounds;
        private Rectangle _rectangle;
        /// <summary>
        /// Stays null until SetSearchRegions is called.
        /// </summary>
        private Rectangle[] _searchRegions;
        
        private bool _useFontEngineEncoding;
        private bool _ignoreShadowText;
        private bool _textFlag;
        private bool _logTextExtractionErrors;
        private bool _ignoreResourceFontErrors;
        private bool _searchForTextRelatedGraphics;
        private bool _enabledFlag;
        private bool _searchInAnnotations;
        private int _storedGraphicElementsMaxCount;
        /// <summary>
        /// Starts at zero until SetStoredCount assigns it.
        /// </summary>
        private int _storedCount;



        /// <summary>
        /// Returns the stored array reference itself with no copy, so changes made to its elements
        /// show through this options object. Returns null if regions were never set.
        /// </summary>
        internal Rectangle[] GetSearchRegions()
        {
            return this._searchRegions;
        }

        internal void SetSearchRegions(Rectangle[] regions)
        {
            this._searchRegions = regions;
        }

        internal bool GetEnabledFlag()
        {
            return this._enabledFlag;
        }

        internal void SetEnabledFlag(bool enabled)
        {
            this._enabledFlag = enabled;
        }

        internal int GetStoredCount()
        { 
            return this._storedCount;
        }

        internal void SetStoredCount(int count)
        {
            this._storedCount = count;
        }

        internal bool GetTextFlag()
        {
            return this._textFlag;
        }

        internal void SetTextFlag(bool flag)
        {
            this._textFlag = flag;
        }

        #endregion
    }

    #endregion
}
