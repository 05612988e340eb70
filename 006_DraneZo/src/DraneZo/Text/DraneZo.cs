/*
 * Holds settings for text replacement and text search as two option classes derived from
 * TextOptions. Each setting is a field behind a plain property that stores and returns the value
 * with no checks, so any range rules fall to the code that reads these objects. The replace
 * options carry a scope, a combinable set of adjustment flags, a font-size mode, margins, line
 * spacing and a rectangle. The search options carry a regex switch, a search rectangle, several
 * boolean switches and a cap on stored graphic elements. Internal get/set method pairs expose
 * further state only to code in the same assembly.
 */
namespace DraneZo.Text {
    using System;
    public sealed class TextReplaceOptions : TextOptions {
        /// <summary>
        /// REPLACE_FIRST is 0, so it is the value an unset field of this type holds.
        /// </summary>
        public enum Scope : int {
            REPLACE_FIRST = 0,
            REPLACE_ALL = 1,
        }
        /// <summary>
        /// The values are distinct powers of two so they can be OR-ed; for example AdjustSpaceWidth
        /// | ShiftRestOfLine gives 1 + 8 = 9, and None (0) means no flag is set.
        /// </summary>
        [Flags()]
        public enum ReplaceAdjustment : int {
            None = 0,
            AdjustSpaceWidth = 1,
            WholeWordsHyphenation = 2,
            IsFormFillingMode = 4,
            ShiftRestOfLine = 8,
        }
        /// <summary>
        /// This enum has no Flags attribute, so its values are separate choices rather than
        /// combinable bits; None (0) is the field default.
        /// </summary>
        public enum FontSizeAdjustment : int {
            None = 0,
            ShrinkToFit = 1,
            ScaleToFill = 2,
        }
        private TextReplaceOptions.Scope replaceScope;
        /// <summary>
        /// Field initializers run before either constructor body, so ShiftRestOfLine stays in force
        /// when the Scope constructor is used; only the ReplaceAdjustment constructor replaces it.
        /// </summary>
        private TextReplaceOptions.ReplaceAdjustment replaceAdjustmentAction = TextReplaceOptions.ReplaceAdjustment.ShiftRestOfLine;
        /// <summary>
        /// Defaults to 1.2 and is not validated, so zero or negative values are stored unchanged.
        /// </summary>
        private double adjustmentNewLineSpacing = 1.2;
        private double rightAdjustment;
        private double leftAdjustment;
        private bool ignoreParagraphs;
        private Rectangle replaceRectangle;
        private TextReplaceOptions.FontSizeAdjustment fontSizeAdjustmentAction;
        /// <summary>
        /// Sets only the scope; the adjustment keeps ShiftRestOfLine, the spacing keeps 1.2, and
        /// the other fields keep their type defaults.
        /// </summary>
        public TextReplaceOptions(TextReplaceOptions.Scope scope) {
            replaceScope = scope;
        }
        /// <summary>
        /// Sets only the adjustment flags, so the scope stays REPLACE_FIRST (0) unless ReplaceScope
        /// is set afterwards.
        /// </summary>
        public TextReplaceOptions(TextReplaceOptions.ReplaceAdjustment adjustment) {
            replaceAdjustmentAction = adjustment;
        }
        public TextReplaceOptions.Scope ReplaceScope {
            get {
                return replaceScope;
            }
            set {
                replaceScope = value;
            }
        }
        public TextReplaceOptions.ReplaceAdjustment ReplaceAdjustmentAction {
            get {
                return replaceAdjustmentAction;
            }
            set {
                replaceAdjustmentAction = value;
            }
        }
        public double AdjustmentNewLineSpacing {
            get {
                return adjustmentNewLineSpacing;
            }
            set {
                adjustmentNewLineSpacing = value;
            }
        }
        public double RightAdjustment {
            get {
                return rightAdjustment;
            }
            set {
                rightAdjustment = value;
            }
        }
        public double LeftAdjustment {
            get {
                return leftAdjustment;
            }
            set {
                leftAdjustment = value;
            }
        }
        public bool IgnoreParagraphs {
            get {
                return ignoreParagraphs;
            }
            set {
                ignoreParagraphs = value;
            }
        }
        public Rectangle Rectangle {
            get {
                return replaceRectangle;
            }
            set {
                replaceRectangle = value;
            }
        }
        public TextReplaceOptions.FontSizeAdjustment FontSizeAdjustmentAction {
            get {
                return fontSizeAdjustmentAction;
            }
            set {
                fontSizeAdjustmentAction = value;
            }
        }
    }
}
namespace DraneZo.Text {
    using System;
    public sealed class TextSearchOptions : TextOptions {
        private bool regularExpressionUsed;
        private bool limitToPageBounds;
        private Rectangle searchRectangle;
        private Rectangle[] graphicElementRectangles;
        private bool useFontEngineEncoding;
        private bool ignoreShadowText;
        private bool extraFlag;
        private bool logTextExtractionErrors;
        private bool ignoreResourceFontErrors;
        private bool searchForTextRelatedGraphics;
        private bool auxiliaryFlag;
        private bool searchInAnnotations;
        private int storedGraphicElementsMaxCount;
        private int auxiliaryCount;
        /// <summary>
        /// Uses DraneZo.Rectangle.Empty as the search area, turns on SearchForTextRelatedGraphics
        /// and caps stored graphic elements at 250; the remaining boolean switches start false.
        /// </summary>
        public TextSearchOptions(bool isRegularExpressionUsed) {
            regularExpressionUsed = isRegularExpressionUsed;
            searchRectangle = DraneZo.Rectangle.Empty;
            SearchForTextRelatedGraphics = true;
            StoredGraphicElementsMaxCount = 250;
        }
        /// <summary>
        /// Stores the given rectangle as passed, with no substitution of Rectangle.Empty, and sets
        /// the same graphics defaults as the other constructor.
        /// </summary>
        public TextSearchOptions(Rectangle rectangle) {
            regularExpressionUsed = false;
            searchRectangle = rectangle;
            SearchForTextRelatedGraphics = true;
            StoredGraphicElementsMaxCount = 250;
        }
        /// <summary>
        /// The chained constructor runs first and sets regularExpressionUsed to false, which the
        /// argument then overwrites.
        /// </summary>
        public TextSearchOptions(Rectangle rectangle, bool isRegularExpressionUsed) : this (rectangle) {
            regularExpressionUsed = isRegularExpressionUsed;
        }
        public bool IsRegularExpressionUsed {
            get {
                return regularExpressionUsed;
            }
            set {
                regularExpressionUsed = value;
            }
        }
        public bool LimitToPageBounds {
            get {
                return limitToPageBounds;
            }
            set {
                limitToPageBounds = value;
            }
        }
        public Rectangle Rectangle {
            get {
                return searchRectangle;
            }
            set {
                searchRectangle = value;
            }
        }
        /// <summary>
        /// Returns the stored array reference itself, so element changes made through it show in
        /// these options; it is null until SetGraphicElementRectangles is called.
        /// </summary>
        internal Rectangle[] GetGraphicElementRectangles() {
            return graphicElementRectangles;
        }
        internal void SetGraphicElementRectangles(Rectangle[] value) {
            graphicElementRectangles = value;
        }
        public bool UseFontEngineEncoding {
            get {
                return useFontEngineEncoding;
            }
            set {
                useFontEngineEncoding = value;
            }
        }
        public bool IgnoreShadowText {
            get {
                return ignoreShadowText;
            }
            set {
                ignoreShadowText = value;
            }
        }
        public bool LogTextExtractionErrors {
            get {
                return logTextExtractionErrors;
            }
            set {
                logTextExtractionErrors = value;
            }
        }
        public bool IgnoreResourceFontErrors {
            get {
                return ignoreResourceFontErrors;
            }
            set {
                ignoreResourceFontErrors = value;
            }
        }
        public bool SearchForTextRelatedGraphics {
            get {
                return searchForTextRelatedGraphics;
            }
            set {
                searchForTextRelatedGraphics = value;
            }
        }
        /// <summary>
        /// The setter accepts any int, including zero or negative values, without checks.
        /// </summary>
        public int StoredGraphicElementsMaxCount {
            get {
                return storedGraphicElementsMaxCount;
            }
            set {
                storedGraphicElementsMaxCount = value;
            }
        }
        public bool SearchInAnnotations {
            get {
                return searchInAnnotations;
            }
            set {
                searchInAnnotations = value;
            }
        }
        /// <summary>
        /// Internal accessor pairs like this one reach their fields only from the same assembly and
        /// are plain stores with no side effects.
        /// </summary>
        internal bool GetAuxiliaryFlag() {
            return auxiliaryFlag;
        }
        internal void SetAuxiliaryFlag(bool value) {
            auxiliaryFlag = value;
        }
        internal int GetAuxiliaryCount() {
            return auxiliaryCount;
        }
        internal void SetAuxiliaryCount(int value) {
            auxiliaryCount = value;
        }
        internal bool GetExtraFlag() {
            return extraFlag;
        }
        internal void SetExtraFlag(bool value) {
            extraFlag = value;
        }
    }
}
