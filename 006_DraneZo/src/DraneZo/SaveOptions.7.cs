using System;
using System.Drawing;
using System.IO;

namespace DraneZo
{
    public abstract class SaveOptions
    {
        /// <summary>
        /// Kinds of node-level resource reported through ResourceSavingInfo.ResourceType.
        /// </summary>
        public enum NodeLevelResourceType
        {
            Image,

            /// <summary>
            ///     Font which is accessible by its path, as opposed to System.Drawing.Font which isn't
            /// </summary>
            Font,
        };

        #region Members

        /// <summary>
        /// True by default, so a caller must opt out to keep the response open.
        /// </summary>
        private bool _closeResponseIfAny = true;
        private IWarningCallback _warningHandler;
        internal SaveFormat FormatKind;
        private bool _cacheGlyphs;
        internal string OutputFolder;
        internal string ResourceFolder;
        internal string FileNameSuffix;
        internal LayoutOptions LayoutSettings;
        internal XpsQualityMetrics ContentSettings;
        internal string CssClassPrefix;

        #endregion

        #region Constructor

        /// <summary>
        /// Instantiates a new instance of the SaveOptions class with default values
        /// </summary>
        protected SaveOptions()
        {
            // Glyph caching stays off unless a caller turns it on.
            CacheGlyphs = false;
        }
        #endregion

        #region IWarningCallback
        /// <summary>
        /// Gets the WarningCallback interface for bypassing the saving operation.
        /// </summary>
        public IWarningCallback WarningHandler
        {
            get { return _warningHandler; }
            set { _warningHandler = value; }
        }
        #endregion

        #region Save format
        /// <summary>
        /// Gets the save options format
        /// </summary>
        public SaveFormat SaveFormat
        {
            get { return FormatKind; }
        }
        #endregion

        #region CloseResponse
        /// <summary>
        /// Gets if the external Response used during DOCX creation will be closed. The default value is true
        /// </summary>
        public bool CloseResponse
        {
            get { return _closeResponseIfAny; }
            set { _closeResponseIfAny = value; }
        }
        #endregion

        #region CacheGlyphs
        /// <summary>
        /// Provides an opportunity for saving option to use cached glyphs or no
        /// </summary>
        public bool CacheGlyphs
        {
            get { return _cacheGlyphs; }
            set { _cacheGlyphs = value; }
        }
        #endregion

        /// <summary>
        /// Describes border of the box in HTML output. Doesn't require the corresponding feature in the input (PDF) file,
        /// because you can generate HTML "borders" around any rectangle (e.g. table cell or the whole page).
        /// </summary>
        public class BorderInfo
        {
            /// <summary>
            /// Top border of the box. If set to null, top border will not be drawn.
            /// </summary>
            public BorderPartStyle TopStyleIfAny;

            /// <summary>
            /// Left border of the box. If set to null, left border will not be drawn.
            /// </summary>
            public BorderPartStyle LeftStyleIfAny;

            /// <summary>
            /// Right border of the box. If set to null, right border will not be drawn.
            /// </summary>
            public BorderPartStyle RightStyleIfAny;

            /// <summary>
            /// Bottom border of the box. If set to null, bottom border will not be drawn.
            /// </summary>
            public BorderPartStyle BottomStyleIfAny;

            /// <summary>
            /// Specifies identical styles for all four sides of a box. After construction you can modify individual sides.
            /// </summary>
            /// <param name="commonStyle">Specifies the same border for all four sides of a box.</param>
            public BorderInfo(BorderPartStyle commonStyle)
            {
                // Each side gets its own copy, so later changing one side's color or width leaves
                // the others and commonStyle untouched. commonStyle must not be null, or this
                // throws NullReferenceException.
                TopStyleIfAny = commonStyle.CopyStyle();
                LeftStyleIfAny = commonStyle.CopyStyle();
                RightStyleIfAny = commonStyle.CopyStyle();
                BottomStyleIfAny = commonStyle.CopyStyle();
            }

            /// <summary>
            /// True when at least one side remains; after all four are set to null this returns
            /// false.
            /// </summary>
            internal bool HasAnyStyle()
            {
                return TopStyleIfAny != null
                    || LeftStyleIfAny != null
                    || RightStyleIfAny != null
                    || BottomStyleIfAny != null;
            }
        }

        /// <summary>
        /// Describes a single border line of HTML element which was converted from either text, image or graph (line, rectangle etc). Doesn't require
        /// the corresponding feature in the input (PDF) file, because you can generate HTML "borders" around any
        /// rectangle (e.g. table cell or the whole page).
        /// </summary>
        public class BorderPartStyle
        {
            /// <summary>
            /// Gets or sets the color of the border.
            /// </summary>
            public Color Color = Color.Black;

            /// <summary>
            /// Gets or sets the width of the borders in points.
            /// </summary>
            public int WidthInPoints
            {
                get { return _widthInPoints; }
                set
                {
                    // Width must be at least 1 point. Zero or negative throws PdfException and
                    // leaves the stored width as it was.
                    if (value < 1)
                    {
                        throw new PdfException(ResourceStrings.GetString(644616548) + value + 
                            ResourceStrings.GetString(644378099));
                    }

                    _widthInPoints = value;
                }
            }

            /// <summary>
            /// Gets or sets the line style of the border.
            /// </summary>
            public HtmlBorderLineType LineType = HtmlBorderLineType.Solid;

            internal BorderPartStyle CopyStyle()
            {
                // The copy goes through the WidthInPoints setter; the source value already passed
                // the same check, so copying never throws.
                var result = new BorderPartStyle
                {
                    Color = Color,
                    WidthInPoints = WidthInPoints,
                    LineType = LineType
                };

                return result;
            }

            /// <summary>
            /// Starting at 1 keeps a new style inside the setter's lower bound without calling it.
            /// </summary>
            private int _widthInPoints = 1;
        }

        /// <summary>
        /// The following enumeration contains all border line types that are supported by HTML.
        /// </summary>
        public enum HtmlBorderLineType
        {
            /// <summary>
            /// No border.
            /// </summary>
            None,

            /// <summary>
            /// The border is a series of dots.
            /// </summary>
            Dotted,

            /// <summary>
            /// The border is a series of short line segments.
            /// </summary>
            Dashed,

            /// <summary>
            /// A single line segment.
            /// </summary>
            Solid,

            /// <summary>
            /// Two parallel solid lines with some space between them.
            /// </summary>
            Double,

            /// <summary>
            /// A 3D grooved border.
            /// </summary>
            Groove,

            /// <summary>
            /// A 3D ridged border.
            /// </summary>
            Ridge,

            /// <summary>
            /// A 3D inset border.
            /// </summary>
            Inset,

            /// <summary>
            /// A 3D outset border.
            /// </summary>
            Outset
        }

        /// <summary>
        /// Describes margins of the box in HTML output.
        /// Doesn't require the corresponding feature in the input (PDF) file, because you can set margins manually to
        /// any value (e.g. add margin to the whole page).
        /// </summary>
        public class MarginInfo
        {
            /// <summary>
            /// Specifies the top margin of this box.
            /// </summary>
            public MarginPartStyle TopMarginIfAny;

            /// <summary>
            /// Specifies the right margin of this box.
            /// </summary>
            public MarginPartStyle RightMarginIfAny;

            /// <summary>
            /// Specifies the bottom margin of this box.
            /// </summary>
            public MarginPartStyle BottomMarginIfAny;

            /// <summary>
            /// Specifies the left margin of this box.
            /// </summary>
            public MarginPartStyle LeftMarginIfAny;

            /// <summary>
            /// Specifies identical margins of all four sides of this box (specified in points). After construction you can
            /// modify margin of individual sides.
            /// </summary>
            /// <param name="commonMargin">Specifies the same margin for all four sides of the box.</param>
            public MarginInfo(MarginPartStyle commonMargin)
            {
                // Separate copies per side, so editing one margin later does not change the others
                // or commonMargin. commonMargin must not be null.
                TopMarginIfAny = commonMargin.CopyMargin();
                RightMarginIfAny = commonMargin.CopyMargin();
                BottomMarginIfAny = commonMargin.CopyMargin();
                LeftMarginIfAny = commonMargin.CopyMargin();
            }
        }

        /// <summary>
        /// Describes a single margin of box in HTML output. Margin can be either a constant number of
        /// points, or "auto".
        /// </summary>
        public class MarginPartStyle
        {
            /// <summary>
            /// IsAuto and the point value are independent; setting IsAuto keeps the number, so
            /// turning it off again restores the earlier value.
            /// </summary>
            private bool _isAuto;
            /// <summary>
            /// No range check here: zero and negative margins are stored as given.
            /// </summary>
            private int _widthInPoints;

            /// <summary>
            /// Gets a value indicating whether margin is set to auto.
            /// </summary>
            public bool IsAuto
            {
                get { return _isAuto; }
                set { _isAuto = value; }
            }

            /// <summary>
            /// Gets or sets the actual value in points. If <see cref="IsAuto"/> is true, this property is assumed not to
            /// exist (not set to any).
            /// </summary>
            public int ValueInPoints
            {
                get { return _widthInPoints; }
                set { _widthInPoints = value; }
            }

            /// <summary>
            /// Internal, so outside code cannot construct margin parts and gets them only from the
            /// library.
            /// </summary>
            internal MarginPartStyle(int widthInPoints, bool isAuto)
            {
                _widthInPoints = widthInPoints;
                _isAuto = isAuto;
            }

            internal MarginPartStyle CopyMargin()
            {
                // Copies both the value and the auto flag, so a copy of an auto margin keeps its
                // hidden number.
                return new MarginPartStyle(_widthInPoints, _isAuto);
            }
        }

        /// <summary>
        /// Identifies a resource within HTML node.
        /// </summary>
        public class ResourceSavingInfo
        {
            /// <summary>
            /// The type is fixed at construction and has no setter.
            /// </summary>
            private NodeLevelResourceType _resourceType;

            /// <summary>
            ///     Initializes a new instance of the ResourceSavingInfo class
            /// </summary>
            internal ResourceSavingInfo(NodeLevelResourceType resourceType)
            {
                _resourceType = resourceType;
            }

            /// <summary>
            ///     Gets type of this resource allowing your custom code choose the right action
            /// </summary>
            public NodeLevelResourceType ResourceType
            {
                get { return _resourceType; }
            }

            /// <summary>
            ///     The name under which the image will be written, e.g. font.png. Can be omitted, you can use the default filename
            ///     provided by the call (e.g. callback function RetrieveFontPath).
            /// </summary>
            public string SupposedFileName;

            /// <summary>
            ///     A stream containing resource bytes (png, etc.)
            /// </summary>
            public Stream ContentStream;

            /// <summary>
            ///     If set, will cancel the custom source retrieval (including image callback etc) and process it as a usual
            ///     image or font.
            /// </summary>
            public bool CustomProcessingCancelled;
        }
    }
}
