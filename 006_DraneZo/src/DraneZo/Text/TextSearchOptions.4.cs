/*
 * Holds the settings for a text search: whether the pattern is a regular expression, an area to
 * search in, which kinds of text or errors to ignore or log, and whether graphics related to the
 * text are gathered and how many are stored. Every constructor turns graphics gathering on and
 * sets the stored-element limit to 250. The remaining flags start false, counts start at 0 and the
 * search rectangle array starts null. Search rectangles, whole-word matching, the result limit and
 * hidden-text skipping have only internal get and set methods, so only code inside this assembly
 * can change them.
 */
using DraneZo;

namespace DraneZo.Text
{
    public sealed class TextSearchOptions : TextOptions
    {
        private bool isRegularExpressionUsed;
        private bool limitToPageBounds;
        private Rectangle rectangle;
        /// <summary>
        /// Null until SetSearchRectangles is called; the getter returns the same array reference
        /// that was passed in, so later changes to that array are seen here.
        /// </summary>
        private Rectangle[] searchRectangles;
        private bool useFontEngineEncoding;
        private bool ignoreShadowText;
        private bool ignoreHiddenText;
        private bool logTextExtractionErrors;
        private bool ignoreResourceFontErrors;
        private bool searchForTextRelatedGraphics;
        private int storedGraphicElementsMaxCount;
        private bool searchInAnnotations;
        private bool matchWholeWords;
        /// <summary>
        /// Starts at 0 and is changed only through SetResultLimit, which makes no range check.
        /// </summary>
        private int resultLimit;

        public TextSearchOptions(bool isRegularExpressionUsed)
        {
            this.isRegularExpressionUsed = isRegularExpressionUsed;
            // Uses Rectangle.Empty here, whereas the other constructors store the caller's
            // rectangle as given.
            rectangle = DraneZo.Rectangle.Empty;
            SearchForTextRelatedGraphics = true;
            StoredGraphicElementsMaxCount = 250;
        }

        public TextSearchOptions(Rectangle rectangle)
        {
            isRegularExpressionUsed = false;
            this.rectangle = rectangle;
            SearchForTextRelatedGraphics = true;
            StoredGraphicElementsMaxCount = 250;
        }

        /// <summary>
        /// The chained constructor runs first and sets the regex flag to false, so this body must
        /// assign it afterwards for the caller's value to take effect.
        /// </summary>
        public TextSearchOptions(Rectangle rectangle, bool isRegularExpressionUsed)
            : this(rectangle)
        {
            this.isRegularExpressionUsed = isRegularExpressionUsed;
        }

        public bool IsRegularExpressionUsed
        {
            get => isRegularExpressionUsed;
            set => isRegularExpressionUsed = value;
        }

        public bool LimitToPageBounds
        {
            get => limitToPageBounds;
            set => limitToPageBounds = value;
        }

        public Rectangle Rectangle
        {
            get => rectangle;
            set => rectangle = value;
        }

        internal Rectangle[] GetSearchRectangles()
        {
            return searchRectangles;
        }

        internal void SetSearchRectangles(Rectangle[] value)
        {
            searchRectangles = value;
        }

        public bool UseFontEngineEncoding
        {
            get => useFontEngineEncoding;
            set => useFontEngineEncoding = value;
        }

        public bool IgnoreShadowText
        {
            get => ignoreShadowText;
            set => ignoreShadowText = value;
        }

        public bool LogTextExtractionErrors
        {
            get => logTextExtractionErrors;
            set => logTextExtractionErrors = value;
        }

        public bool IgnoreResourceFontErrors
        {
            get => ignoreResourceFontErrors;
            set => ignoreResourceFontErrors = value;
        }

        public bool SearchForTextRelatedGraphics
        {
            get => searchForTextRelatedGraphics;
            set => searchForTextRelatedGraphics = value;
        }

        public int StoredGraphicElementsMaxCount
        {
            get => storedGraphicElementsMaxCount;
            set => storedGraphicElementsMaxCount = value;
        }

        public bool SearchInAnnotations
        {
            get => searchInAnnotations;
            set => searchInAnnotations = value;
        }

        internal bool GetMatchWholeWords()
        {
            return matchWholeWords;
        }

        internal void SetMatchWholeWords(bool value)
        {
            matchWholeWords = value;
        }

        internal int GetResultLimit()
        {
            return resultLimit;
        }

        internal void SetResultLimit(int value)
        {
            resultLimit = value;
        }

        internal bool GetIgnoreHiddenText()
        {
            return ignoreHiddenText;
        }

        internal void SetIgnoreHiddenText(bool value)
        {
            ignoreHiddenText = value;
        }
    }
}
