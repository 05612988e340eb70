using DraneZo.LogicalStructure;
using DraneZo.Operators;
using DraneZo.Text;
using System;
using System.Drawing;
using System.IO;

namespace DraneZo
{
    /// <summary>
    /// Base class for conversion (save as) options
    /// </summary>
    public abstract class SaveOptions
    {
        private IWarningCallback warningHandler;

        private bool cacheGlyphs;

        /// <summary>
        /// Initializes a new instance of the <see cref="T:DraneZo.SaveOptions" /> class.
        /// </summary>
        protected SaveOptions()
        {
            // Only the glyphs the output needs are written unless a caller sets CacheGlyphs to
            // true.
            this.CacheGlyphs = false;
        }

        /// <summary>
        /// Gets or sets the warning handler. It is called when some warnings occur
        /// </summary>
        /// <value>The warning handler.</value>
        public DraneZo.IWarningCallback WarningHandler
        {
            get => warningHandler;
            set => warningHandler = (value);
        }

        /// <summary>
        /// Gets the selected output save format
        /// </summary>
        /// <value>The save format.</value>
        public SaveFormat SaveFormat => saveFormat;

        /// <summary>
        /// Set only from inside the assembly. The public SaveFormat property gives read access but
        /// no setter.
        /// </summary>
        internal SaveFormat saveFormat;

        /// <summary>
        /// Defaults to true, so the result is closed after conversion unless a caller turns this
        /// off.
        /// </summary>
        private bool closeResponse = true;

        /// <summary>
        /// Gets or sets a value indicating whether the result can be closed after conversion when
        /// the operation does not have a result file
        /// </summary>
        /// <value>
        ///   <c>true</c> if the result can be closed ofter conversion; otherwise, <c>false</c>.
        /// </value>
        public bool CloseResponse
        {
            get => closeResponse;
            set => closeResponse = value;
        }

        /// <summary>
        /// Gets or sets a value indicating whether all occurred glyphs must be written down
        /// </summary>
        /// <value><c>true</c> if all occurred glyphs will be written; otherwise only required glyphs, <c>false</c>.</value>
        public bool CacheGlyphs
        {
            get => cacheGlyphs;
            set => cacheGlyphs = value;
        }

        /// <summary>
        /// These internal fields are null until conversion code assigns them. SaveOptions itself
        /// never reads them.
        /// </summary>
        internal string outputFolder;

        internal string resourceFolder;

        internal string baseUri;

        internal ResourceSaver resourceWriter;

        internal HtmlOptions htmlOptions;

        internal string documentTitle;

        /// <summary>
        /// In most HTML editors it's not possible to make border-style different for each of
        /// the sets (top, right, bottom, left), so this class exists for the maximum
        /// compatibility.
        /// </summary>
        public class BorderInfo
        {
            /// <summary>
            /// Initializes a new instance of the <see cref="BorderInfo"/> class,
            /// setting the specified style for all sides.
            /// </summary>
            /// <param name="commonStyle">The style that will be used for all sides.</param>
            public BorderInfo(BorderPartStyle commonStyle)
            {
                // Each side gets its own copy, so changing one side later leaves the other sides
                // and commonStyle unchanged. A null commonStyle throws a NullReferenceException
                // here.
                this.TopStyleIfAny = commonStyle.Clone();
                this.LeftStyleIfAny = commonStyle.Clone();
                this.RightStyleIfAny = commonStyle.Clone();
                this.BottomStyleIfAny = commonStyle.Clone();
            }

            /// <summary>
            /// Style of the upper border (null if no border on this side). Specifying a style
            /// for the top border can lead to the appearance of the upper border.
            /// </summary>
            public BorderPartStyle TopStyleIfAny;

            /// <summary>
            /// Style of the left border (null if no border on this side). Specifying a style
            /// for the left border can lead to the appearance of the left border.
            /// </summary>
            public BorderPartStyle LeftStyleIfAny;

            /// <summary>
            /// Style of the right border (null if no border on this side). Specifying a style
            /// for the right border can lead to the appearance of the right border.
            /// </summary>
            public BorderPartStyle RightStyleIfAny;

            /// <summary>
            /// Style of the bottom border (null if no border on this side). Specifying a style
            /// for the bottom border can lead to the appearance of the bottom border.
            /// </summary>
            public BorderPartStyle BottomStyleIfAny;

            internal bool HasAnyBorderStyle()
            {
                // The constructor sets all four sides, but the fields are public and may be set to
                // null later. One non-null side is enough to count as a border. All four null
                // means there is none.
                return ((TopStyleIfAny != null) || (LeftStyleIfAny != null)) || ((RightStyleIfAny != null) || (BottomStyleIfAny != null));
            }
        }

        /// <summary>
        /// In most HTML editors it's not possible to make value in px different for each of
        /// the sets (top, right, bottom, left), so this class exists for the maximum
        /// compatibility.
        /// </summary>
        public class MarginInfo
        {
            /// <summary>
            /// Initializes a new instance of the <see cref="MarginInfo"/> class,
            /// setting the specified margin for all four sides.
            /// </summary>
            /// <param name="commonMargin">The margin that will be applied to all edges.</param>
            public MarginInfo(MarginPartStyle commonMargin)
            {
                // Each side gets its own copy, so editing one margin does not move the others. A
                // null commonMargin throws a NullReferenceException.
                this.TopMarginIfAny = commonMargin.Clone();
                this.RightMarginIfAny = commonMargin.Clone();
                this.BottomMarginIfAny = commonMargin.Clone();
                this.LeftMarginIfAny = commonMargin.Clone();
            }

            /// <summary>
            /// Space between the element and the edge of the content custum (null for the
            /// standard value). Specifying a TopMarginIfAny can lead to increased margin value.
            /// </summary>
            public MarginPartStyle TopMarginIfAny;

            /// <summary>
            /// Space between the element and the edge of the content custum (null for the
            /// standard value). Specifying a RightMarginIfAny can lead to increased margin
            /// value.
            /// </summary>
            public MarginPartStyle RightMarginIfAny;

            /// <summary>
            /// Space between the element and the edge of the content custum (null for the
            /// standard value). Specifying a BottomMarginIfAny can lead to increased margin
            /// value.
            /// </summary>
            public MarginPartStyle BottomMarginIfAny;

            /// <summary>
            /// Space between the element and the edge of the content custum (null for the
            /// standard value). Specifying a LeftMarginIfAny can lead to increased margin
            /// value.
            /// </summary>
            public MarginPartStyle LeftMarginIfAny;
        }

        /// <summary>
        /// Describes the appearance of bounds (sides) of an element in format, where there
        /// isn't many other similar elements that can be styled at same time.
        /// </summary>
        public class BorderPartStyle
        {
            /// <summary>
            /// Color of the bounds.
            /// </summary>
            public Color Color = Color.Black;

            /// <summary>
            /// Width of the bounds in points.
            /// </summary>
            public int WidthInPoints
            {
                get => widthInPoints;
                set
                {
                    // Zero and negative widths are rejected with a PdfException. Together with the
                    // default of 1, this keeps widthInPoints at 1 or more.
                    if (value < 1)
                        throw new PdfException("Width of the bounds cannot be " + value.ToString() + " point. It must be positive.");

                    widthInPoints = value;
                }
            }

            /// <summary>
            /// The default of 1 meets the setter's lower bound, so a new instance is valid before
            /// any assignment.
            /// </summary>
            int widthInPoints = 1;

            internal BorderPartStyle Clone()
            {
                BorderPartStyle oResult = new BorderPartStyle();
                oResult.Color = this.Color;
                // Goes through the validating setter. The source width is always at least 1, so
                // this never throws.
                oResult.WidthInPoints = this.WidthInPoints;
                oResult.LineType = this.LineType;

                return oResult;
            }

            /// <summary>
            /// Type of bounds' line.
            /// </summary>
            public HtmlBorderLineType LineType = HtmlBorderLineType.Solid;
        }

        /// <summary>
        /// Describes the value in px, where there isn't many other similar elements that
        /// can be styled at same time.
        /// </summary>
        public class MarginPartStyle
        {
            /// <summary>
            /// Internal, so callers outside the assembly cannot create margins directly. No range
            /// check is made, so zero or negative values are stored as given.
            /// </summary>
            internal MarginPartStyle(int value, bool isAuto)
            {
                this.ValueInPoints = value;
                this.IsAuto = isAuto;
            }

            /// <summary>
            /// Margin in points.
            /// </summary>
            public int ValueInPoints
            {
                get => valueInPoints;
                // Unlike BorderPartStyle.WidthInPoints, this setter accepts any value, including
                // negative ones.
                set => valueInPoints = value;
            }

            /// <summary>
            /// Returns or sets Margin is AUTO.
            /// </summary>
            public bool IsAuto
            {
                // Stored separately from ValueInPoints. Setting one does not change the other.
                get => isAuto;
                set => isAuto = value;
            }

            bool isAuto;

            int valueInPoints;

            /// <summary>
            /// Returns a new instance with both fields copied. Changes to the copy do not reach the
            /// original.
            /// </summary>
            internal MarginPartStyle Clone()
            {
                int iValue = this.ValueInPoints;
                bool iIsAuto = this.IsAuto;
                return new MarginPartStyle(iValue, iIsAuto);
            }
        }

        /// <summary>
        /// Enum of the node-level resource types, for which user can override the savind
        /// process. For more details check the corresponding methods of
        /// HtmlSaveOptions.
        /// </summary>
        public enum NodeLevelResourceType
        {
            /// <summary>
            /// Image file.
            /// </summary>
            Image = 0,
            /// <summary>
            /// Font file
            /// </summary>
            Font = 1
        }

        /// <summary>
        /// Wraps information about the resource that is going to be saved; this instance is
        /// passed to user's resource processing method
        /// </summary>
        public class ResourceSavingInfo
        {
            /// <summary>
            /// Fixed at construction. Only a getter is exposed, so a resource processing method
            /// cannot change the type it receives.
            /// </summary>
            NodeLevelResourceType resourceType;

            /// <summary>
            /// The suggested name for the file where this resource will be saved (this name
            /// is generated according to the HtmlSaveOptions.ResourcesFileNamesGenerator).
            /// </summary>
            public string SupposedFileName;

            /// <summary>
            /// Use this to write the binary contents of the resource being saved. If you
            /// override the saving process and want the save methods to actually save some
            /// file, you should write this file's contents into this stream.
            /// </summary>
            public Stream ContentStream;

            /// <summary>
            /// If the saving is overridden by method, you can declare it as cancelled,
            /// in which case the wraped for-saving resource will not be saved, while all
            /// references to it will still be created for internal use.
            /// </summary>
            public bool CustomProcessingCancelled;

            /// <summary>
            /// Created only inside the assembly. The other public fields stay at their defaults
            /// until set: null for the name and stream, false for the cancel flag.
            /// </summary>
            internal ResourceSavingInfo(NodeLevelResourceType resourceType)
            {
                this.resourceType = resourceType;
            }

            /// <summary>
            /// Specifies the resource type of the method that is being called.
            /// </summary>
            public NodeLevelResourceType ResourceType => resourceType;
        }

        /// <summary>
        /// Describes what line is used for drawing a bounds around a virtual FO element.
        /// </summary>
        public enum HtmlBorderLineType
        {
            /// <summary>
            /// No line, nothing is drawn
            /// </summary>
            None = 0,
            /// <summary>
            /// Dotted line
            /// </summary>
            Dotted = 1,
            /// <summary>
            /// Dashed line
            /// </summary>
            Dashed = 2,
            /// <summary>
            /// Solid line
            /// </summary>
            Solid = 3,
            /// <summary>
            /// Double line
            /// </summary>
            Double = 4,
            /// <summary>
            /// Grooved line
            /// </summary>
            Groove = 5,
            /// <summary>
            /// Ridged line
            /// </summary>
            Ridge = 6,
            /// <summary>
            /// Inset line
            /// </summary>
            Inset = 7,
            Outset = 8
        }
    }
}
