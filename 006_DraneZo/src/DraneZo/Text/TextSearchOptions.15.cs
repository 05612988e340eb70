/*
 * Carries the settings for a text search: whether the pattern is a regular expression, an area to
 * search in, and flags for fonts, shadow text, annotations and related graphics. Public properties
 * expose most of the settings. Internal Get/Set method pairs hold values that only the library
 * reads and writes: an optional rectangle array, a counter and two flags. Every constructor turns
 * SearchForTextRelatedGraphics on and sets StoredGraphicElementsMaxCount to 250, while the other
 * bool and int fields start as false or zero.
 */
namespace DraneZo.Text
{
    public sealed class TextSearchOptions : TextOptions
    {
        private bool isRegularExpressionUsed;
        private bool limitToPageBounds;
        private Rectangle rectangle;
        /// <summary>
        /// Stays null until SetSearchRectangles is called. The getter returns this same array
        /// reference, so changes made to its elements are visible through both.
        /// </summary>
        private Rectangle[] searchRectangles;
        private bool useFontEngineEncoding;
        private bool ignoreShadowText;
        private bool extraFlag;
        private bool logTextExtractionErrors;
        private bool ignoreResourceFontErrors;
        private bool searchForTextRelatedGraphics;
        private bool generalFlag;
        private bool searchInAnnotations;
        private int storedGraphicElementsMaxCount;
        private int counter;

        public TextSearchOptions(bool isRegularExpressionUsed)
        {
            this.isRegularExpressionUsed = isRegularExpressionUsed;
            // The type name is written with its namespace because, inside this class, the bare
            // name Rectangle also matches the Rectangle property.
            this.rectangle = DraneZo.Rectangle.Empty;
            this.SearchForTextRelatedGraphics = true;
            this.StoredGraphicElementsMaxCount = 250;
        }

        public TextSearchOptions(Rectangle rectangle)
        {
            this.isRegularExpressionUsed = false;
            this.rectangle = rectangle;
            this.SearchForTextRelatedGraphics = true;
            this.StoredGraphicElementsMaxCount = 250;
        }

        /// <summary>
        /// Runs the rectangle constructor first, which sets the regex flag to false, and then
        /// overwrites that flag with the given value.
        /// </summary>
        public TextSearchOptions(Rectangle rectangle, bool isRegularExpressionUsed)
            : this(rectangle)
        {
            this.isRegularExpressionUsed = isRegularExpressionUsed;
        }

        public bool IsRegularExpressionUsed
        {
            get => this.isRegularExpressionUsed;
            set => this.isRegularExpressionUsed = value;
        }

        public bool LimitToPageBounds
        {
            get => this.limitToPageBounds;
            set => this.limitToPageBounds = value;
        }

        public Rectangle Rectangle
        {
            get => this.rectangle;
            set => this.rectangle = value;
        }

        internal Rectangle[] GetSearchRectangles() => this.searchRectangles;

        internal void SetSearchRectangles(Rectangle[] value) => this.searchRectangles = value;

        public bool UseFontEngineEncoding
        {
            get => this.useFontEngineEncoding;
            set => this.useFontEngineEncoding = value;
        }

        public bool IgnoreShadowText
        {
            get => this.ignoreShadowText;
            set => this.ignoreShadowText = value;
        }

        public bool LogTextExtractionErrors
        {
            get => this.logTextExtractionErrors;
            set => this.logTextExtractionErrors = value;
        }

        public bool IgnoreResourceFontErrors
        {
            get => this.ignoreResourceFontErrors;
            set => this.ignoreResourceFontErrors = value;
        }

        public bool SearchForTextRelatedGraphics
        {
            get => this.searchForTextRelatedGraphics;
            set => this.searchForTextRelatedGraphics = value;
        }

        /// <summary>
        /// The setter takes any int with no range check, including zero or negative values.
        /// </summary>
        public int StoredGraphicElementsMaxCount
        {
            get => this.storedGraphicElementsMaxCount;
            set => this.storedGraphicElementsMaxCount = value;
        }

        public bool SearchInAnnotations
        {
            get => this.searchInAnnotations;
            set => this.searchInAnnotations = value;
        }

        internal bool GetGeneralFlag() => this.generalFlag;

        internal void SetGeneralFlag(bool value) => this.generalFlag = value;

        /// <summary>
        /// This is plain storage with no increment logic. The counter changes only through
        /// SetCounter.
        /// </summary>
        internal int GetCounter() => this.counter;

        internal void SetCounter(int value) => this.counter = value;

        internal bool GetExtraFlag() => this.extraFlag;

        internal void SetExtraFlag(bool value) => this.extraFlag = value;
    }
}
