using System.Drawing;
using System.IO;

namespace DraneZo
{
    /// <summary>
    /// Abstract class for save options of different document formats.
    /// </summary>
    public abstract class SaveOptions
    {
        #region Public nested classes, structs and enums

        /// <summary>
        /// Class describing borders in HTML document.
        /// </summary>
        public class BorderInfo
        {
            /// <summary>
            /// Style for top border.
            /// </summary>
            public BorderPartStyle TopStyleIfAny;
            /// <summary>
            /// Style for left border.
            /// </summary>
            public BorderPartStyle LeftStyleIfAny;
            /// <summary>
            /// Style for right border.
            /// </summary>
            public BorderPartStyle RightStyleIfAny;
            /// <summary>
            /// Style for bottom border.
            /// </summary>
            public BorderPartStyle BottomStyleIfAny;
            /// <summary>
            /// Initializes a new instance of the <see cref="BorderInfo"/> class.
            /// </summary>
            /// <param name="commonStyle"> The common style.</param>
            public BorderInfo(BorderPartStyle commonStyle)
            {
                // Each side gets its own copy, so changing one side later leaves the other sides
                // and commonStyle as they were. A null commonStyle throws NullReferenceException.
                this.TopStyleIfAny = commonStyle.CopyStyle();
                this.LeftStyleIfAny = commonStyle.CopyStyle();
                this.RightStyleIfAny = commonStyle.CopyStyle();
                this.BottomStyleIfAny = commonStyle.CopyStyle();
            }

            /// <summary>
            /// Indicates if this border info has any style.
            /// </summary>
            /// <returns>True if is has style else false.</returns>
            internal bool HasAnyStyle()
            {
                // The constructor fills all four sides, so this is false only after a caller sets
                // every side to null.
                return TopStyleIfAny != null || LeftStyleIfAny != null || RightStyleIfAny != null ||
                    BottomStyleIfAny != null;
            }
        }

        /// <summary>
        ///  Class describing border style in html document.
        /// </summary>
        public class BorderPartStyle
        {
            /// <summary>
            /// Default cstr.
            /// </summary>
            public BorderPartStyle()
            {
            }
            /// <summary>
            /// Gets or sets border width.
            /// Value must not be less than 1.
            /// </summary>
            /// <exception cref="PdfException">Thrown if width less than 1.</exception>
            public int WidthInPoints
            {
                get
                {
                    return mWidthInPoints;
                }
                set
                {
                    // Zero and negative widths are rejected. 1 is the smallest width allowed.
                    if (value < 1)
                        throw new PdfException("Value '" + value + "' is not valid.");
                    mWidthInPoints = value;
                }
            }
            /// <summary>
            /// Border color. By default is Color.Black.
            /// </summary>
            public Color Color = Color.Black;
            /// <summary>
            /// Border line type in html. Be default is Solid.
            /// </summary>
            public HtmlBorderLineType LineType = HtmlBorderLineType.Solid;
            /// <summary>
            /// Makes a copy of the border style.
            /// </summary>
            /// <returns>The converted border.</returns>
            internal BorderPartStyle CopyStyle()
            {
                BorderPartStyle instance = new BorderPartStyle();
                instance.Color = this.Color;
                // This goes through the checked setter. The source width is already at least 1, so
                // the copy does not throw.
                instance.WidthInPoints = this.WidthInPoints;
                instance.LineType = this.LineType;
                return instance;
            }
        #region "Internal state"

            /// <summary>
            /// It starts at 1 so that a new style already meets the setter's minimum.
            /// </summary>
            private int mWidthInPoints = 1;

        #endregion
        }

        /// <summary>
        /// Html border lint types.
        /// </summary>
        public enum HtmlBorderLineType
        {
            /// <summary>
            /// No border.
            /// </summary>
            None,
            /// <summary>
            /// Dotted border.
            /// </summary>
            Dotted,
            /// <summary>
            /// Dashed border.
            /// </summary>
            Dashed,
            /// <summary>
            /// Solid border.
            /// </summary>
            Solid,
            /// <summary>
            /// Double border.
            /// </summary>
            Double,
            /// <summary>
            /// Groove border.
            /// </summary>
            Groove,
            /// <summary>
            /// Ridge border.
            /// </summary>
            Ridge,
            /// <summary>
            /// Inset border.
            /// </summary>
            Inset,
            /// <summary>
            /// Outset border.
            /// </summary>
            Outset
        }

        /// <summary>
        /// Clas represents html page text margins.
        /// </summary>
        public class MarginInfo
        {
            /// <summary>
            /// Top margin.
            /// </summary>
            public MarginPartStyle TopMarginIfAny;
            /// <summary>
            /// Right margin.
            /// </summary>
            public MarginPartStyle RightMarginIfAny;
            /// <summary>
            /// Bottom margin.
            /// </summary>
            public MarginPartStyle BottomMarginIfAny;
            /// <summary>
            /// Left Margin.
            /// </summary>
            public MarginPartStyle LeftMarginIfAny;
            /// <summary>
            /// Initializes a new instance of the <see cref="MarginInfo"/> class.
            /// </summary>
            /// <param name="commonMargin">The common margin.</param>
            public MarginInfo(MarginPartStyle commonMargin)
            {
                // Four separate copies are made, so editing one margin does not move the others. A
                // null commonMargin throws NullReferenceException.
                this.TopMarginIfAny = commonMargin.CloneMargin();
                this.RightMarginIfAny = commonMargin.CloneMargin();
                this.BottomMarginIfAny = commonMargin.CloneMargin();
                this.LeftMarginIfAny = commonMargin.CloneMargin();
            }
        }

        /// <summary>
        /// Class represents single margin info.
        /// </summary>
        public class MarginPartStyle
        {
            /// <summary>
            /// Cstr.
            /// </summary>
            /// <param name="valueInPoints">Supposed margin inpoints.</param>
            /// <param name="setAuto">Whether the margin will be set to auto.</param>
            internal MarginPartStyle(int valueInPoints, bool setAuto)
            {
                // No range check is made, so zero or negative points are stored as given. IsAuto
                // is kept separately from the value.
                mValueInPoints = valueInPoints;
                mIsAuto = setAuto;
            }

            /// <summary>
            /// Whether the margin is auto-sized.
            /// </summary>
            public bool IsAuto
            {
                get { return mIsAuto; }
                set { mIsAuto = value; }
            }
            /// <summary>
            /// Gets or sets the margin value in points.
            /// </summary>
            public int ValueInPoints
            {
                get { return mValueInPoints; }
                set { mValueInPoints = value; }
            }
            
            /// <summary>
            /// Makes a deep copy of object.
            /// </summary>
            /// <returns>New instance.</returns>
            internal MarginPartStyle CloneMargin()
            {
                // Both fields are value types, so the copy shares no state with the source.
                var instance = new MarginPartStyle(ValueInPoints, this.IsAuto);
                return instance;
            }
            /// <summary>
            /// Whether the margin is auto-sized.
            /// </summary>
            private bool mIsAuto;
            /// <summary>
            /// The margin value in points.
            /// </summary>
            private int mValueInPoints;
        }

        /// <summary>
        /// Types for different resources in html document.
        /// </summary>
        public enum NodeLevelResourceType
        {
            /// <summary>
            /// Image resource.
            /// </summary>
            Image,
            /// <summary>
            /// Fonts resource.
            /// </summary>
            Font
        }
        /// <summary>
        /// Class containing information about resource e.g. Image or Font.
        /// </summary>
        public class ResourceSavingInfo
        {
            /// <summary>
            /// Constructor for creation instance of ResourceSavingInfo.
            /// </summary>
            /// <param name="nodeLevelResourceType">Node level resource type.</param>
            internal ResourceSavingInfo(NodeLevelResourceType nodeLevelResourceType)
            {
                // The type is set only here and has no setter, so it stays fixed for the object's
                // lifetime.
                this.mResourceType = nodeLevelResourceType;
            }
            /// <summary>
            /// Represents resource type.
            /// Resource type can be Image or Font.
            /// </summary>
            public NodeLevelResourceType ResourceType
            {
                get { return this.mResourceType; }
            }

            /// <summary>
            /// String containing name of resource. Name generates automatically.
            /// Can be changed in custom resource handler.
            /// File extension is based on ResourceType.
            /// </summary>
            public string SupposedFileName;
            /// <summary>
            /// Stream with resource. If resource not loaded stream has Null value.
            /// </summary>
            public Stream ContentStream;
            /// <summary>
            /// Flag that shows if resource processing will be customized. Set to False to cancel saving resource content to file.
            /// </summary>
            public bool CustomProcessingCancelled;
            /// <summary>
            /// Represents resource type.
            /// </summary>
            private NodeLevelResourceType mResourceType;
        }
        #endregion

        #region Public interface

        /// <summary>
        /// Initializes a new instance of the <see cref="SaveOptions"/>.
        /// </summary>
        protected SaveOptions()
        {
            // Glyph caching is off unless the caller or a derived class turns it on.
            CacheGlyphs = false;
        }

        /// <summary>
        /// Gets or sets warning handler for notification to user with warning generated during opening the document.
        /// </summary>
        public IWarningCallback WarningHandler
        {
            get { return _warningHandler; }
            set { _warningHandler = value; }
        }

        /// <summary>
        /// Gets data save format.
        /// </summary>
        public SaveFormat SaveFormat
        {
            // There is no public setter. Only code that can reach the internal _saveFormat field
            // decides the format.
            get { return _saveFormat; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether need close stream and response after saved.
        /// </summary>
        public bool CloseResponse
        {
            get { return closeResponse; }
            set { closeResponse = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether use glyph caching for save-process optimization.
        /// </summary>
        public bool CacheGlyphs
        {
            get { return mCacheGlyphsIfPossible; }
            set { mCacheGlyphsIfPossible = value; }
        }
        #endregion

        #region Internal state
        private IWarningCallback _warningHandler;
        internal SaveFormat _saveFormat;
        /// <summary>
        /// This defaults to true, so the stream and response are closed after saving unless a
        /// caller clears it.
        /// </summary>
        private bool closeResponse = true;
        private bool mCacheGlyphsIfPossible;
        /// <summary>
        /// These fields have no public accessor. Only internal code can read or set them.
        /// </summary>
        internal string ResourcesFolderName;
        internal string resourceFolder;
        internal string Filename;
        internal HtmlResourceHandlingStrategy _resourceHandlingStrategy;
        internal OutputStream stream;
        internal string baseDir;

        #endregion
    }
}
