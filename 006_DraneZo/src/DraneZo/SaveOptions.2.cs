using System;
using System.Drawing;
using System.IO;

namespace DraneZo
{
	/// <summary>
	/// General class description for all save options
	/// </summary>
	public abstract class SaveOptions
	{
		/// <summary>
		/// Warning handler for current PDF save operation
		/// </summary>
		private IWarningCallback warningHandler;

		/// <summary>
		/// Save format
		/// </summary>
		internal SaveFormat saveFormat;

        private bool cacheGlyphs;

        internal string auxiliaryString1;
        internal string auxiliaryString2;
        internal string auxiliaryString3;
        internal SaveContext saveContext;
        internal LayoutSettings layoutSettings;
        internal string auxiliaryString4;

        public IWarningCallback WarningHandler
        {
            get { return this.warningHandler; }
            set { this.warningHandler = value; }
        }

		/// <summary>
		/// Gets OutputFormat of the Document Save Operation
		/// </summary>
		public SaveFormat SaveFormat
		{
			get { return this.saveFormat; }
		}

        /// <summary>
        /// Specifies whether the HTTP response stream should be closed after sending the response
        /// </summary>
        /// <remarks><para>Closing the response stream helps ensure that all content is sent to the client, 
        /// and it releases resources used by the response stream.</para>
        /// <para>By default, it is true. If you set it to false, you must ensure the response stream is closed by yourself later.</para></remarks>
        public bool CloseResponse { get { return this.closeResponse; } set { this.closeResponse = value; } } private bool closeResponse = true;

		/// <summary>
		/// Initializes a new instance of the <see cref="SaveOptions"/> class.
		/// </summary>
		protected SaveOptions()
		{
            // Glyph caching stays off until a caller sets CacheGlyphs. This matches the field's
            // default.
            this.CacheGlyphs = false;
        }

        public bool CacheGlyphs
        {
            get { return this.cacheGlyphs; }
            set { this.cacheGlyphs = value; }
        }
        /// <summary>
		/// Describes style for one part of borders: top, left, right or bottom
		/// </summary>
		public enum HtmlBorderLineType
        {
            /// <summary>
            /// None is 0, so it is the value of an unset HtmlBorderLineType. The remaining members
            /// are numbered 1 to 8 in declared order, so reordering them changes their numeric
            /// values.
            /// </summary>
            None = 0,
			Dotted,
			Dashed,
            Solid,
			Double,
			Groove,
			Ridge,
			Inset,
			Outset
		}
        /// <summary>
        /// A new part defaults to black, solid and 1 point wide. Any field added here must also be
        /// copied in Clone, or copies made by BorderInfo will lose it.
        /// </summary>
        public class BorderPartStyle
        {
            /// <summary>Color of the border part</summary>
            public Color Color = Color.Black;
            /// <summary>Line type of the border part</summary>
            public SaveOptions.HtmlBorderLineType LineType = SaveOptions.HtmlBorderLineType.Solid;
/// <summary>
            /// Creates new BorderPartStyle with properties of the current one
            /// </summary>
            internal SaveOptions.BorderPartStyle Clone()
            {
                // The width is copied through the WidthInPoints setter, so the copy gets the same
                // >= 1 check. The source width already passed that check, because the field starts
                // at 1.
                SaveOptions.BorderPartStyle lo = new SaveOptions.BorderPartStyle();
                lo.Color = this.Color;
                lo.WidthInPoints = this.WidthInPoints;
                lo.LineType = this.LineType;
                return lo;
            }

            /// <summary>Width in points of the border part</summary>
            public int WidthInPoints
            {
                get { return this.widthInPoints; }
                set
                {
                    // Zero and negative widths throw. A side without a border is expressed by a
                    // null part style in BorderInfo, not by a width of 0.
                    if (value < 1)
                        throw new PdfException("BorderPartStyle expects WidthInPoints>=1" + value + "' is specified");   
                    else
                        this.widthInPoints = value;
                }
            } private int widthInPoints = 1;
        }
        /// <summary>
        /// Each side is optional, and a null field means that side has no style. The fields are
        /// public, so callers can null them after construction.
        /// </summary>
        public class BorderInfo
        {
            /// <summary>Style of the top border</summary>
            public SaveOptions.BorderPartStyle TopStyleIfAny;
            /// <summary>Style of the left border</summary>
            public SaveOptions.BorderPartStyle LeftStyleIfAny;
            /// <summary>Style of the right border</summary>
            public SaveOptions.BorderPartStyle RightStyleIfAny;
            /// <summary>Style of the bottom border</summary>
            public SaveOptions.BorderPartStyle BottomStyleIfAny;

            /// <summary>
            /// Creates new instance of BorderInfo using common BorderPartStyle for all parts
            /// </summary>
            /// <param name="commonStyle">common BorderPartStyle for all parts</param>
            public BorderInfo(SaveOptions.BorderPartStyle commonStyle)
            {
                // Each side gets its own clone, so editing one side later does not change the
                // other sides or the caller's commonStyle. A null commonStyle throws
                // NullReferenceException here.
                this.TopStyleIfAny = commonStyle.Clone();
                this.LeftStyleIfAny = commonStyle.Clone();
                this.RightStyleIfAny = commonStyle.Clone();
                this.BottomStyleIfAny = commonStyle.Clone();
            }

            /// <summary>
            /// Checks whether a style is set for any part of the border
            /// </summary>
            internal bool HasAnyStyle()
            {
                // Returns false only when all four sides are null. The public constructor never
                // produces that, since Clone never returns null.
                return this.TopStyleIfAny != null
                    || this.LeftStyleIfAny != null
                    || this.RightStyleIfAny != null
                    || this.BottomStyleIfAny != null;
            }
        }

        /// <summary>
        /// Instances are created only through the internal constructor, but both properties stay
        /// writable afterwards.
        /// </summary>
        public class MarginPartStyle
        {
            /// <summary>
            /// The value is not checked. Zero and negative margins are accepted, unlike border
            /// widths.
            /// </summary>
            internal MarginPartStyle(int valueInPoints, bool isAuto)
            {
                this.valueInPoints = valueInPoints;
                this.isAuto = isAuto;
            }

            /// <summary>Validity of the MarginValueInPoints property value or overriding parent value</summary>
            public bool IsAuto
            {
                get { return this.isAuto; }
                set { this.isAuto = value; }
            }
            private bool isAuto;

            /// <summary>Margin value in points</summary>
            public int ValueInPoints
            {
                get { return this.valueInPoints; }
                set { this.valueInPoints = value; }
            }
            private int valueInPoints;

            /// <summary>
            /// Creates new MarginPartStyle with properties of the current one
            /// </summary>
            internal SaveOptions.MarginPartStyle Clone()
            {
                return new SaveOptions.MarginPartStyle(this.valueInPoints, this.isAuto);
            }
        }
        /// <summary>
        /// Each side is optional, and a null field means no margin is given for that side.
        /// </summary>
        public class MarginInfo
        {
            /// <summary>Top margin</summary>
            public SaveOptions.MarginPartStyle TopMarginIfAny;
            /// <summary>Right margin</summary>
            public SaveOptions.MarginPartStyle RightMarginIfAny;
            /// <summary>Bottom margin</summary>
            public SaveOptions.MarginPartStyle BottomMarginIfAny;
            /// <summary>Left margin</summary>
            public SaveOptions.MarginPartStyle LeftMarginIfAny;

            /// <summary>
            /// Creates new instance of MarginInfo using common MarginPartStyle for all parts
            /// </summary>
            /// <param name="commonMargin">common MarginPartStyle for all parts</param>
            public MarginInfo(SaveOptions.MarginPartStyle commonMargin)
            {
                // Each side gets its own clone, so changing one side's value or IsAuto does not
                // affect the others or commonMargin. A null commonMargin throws
                // NullReferenceException.
                this.TopMarginIfAny = commonMargin.Clone();
                this.RightMarginIfAny = commonMargin.Clone();
                this.BottomMarginIfAny = commonMargin.Clone();
                this.LeftMarginIfAny = commonMargin.Clone();
            }
        }
        /// <summary>
        /// Enumerates resources of the node which can be saved separately 
        /// </summary>
        public enum NodeLevelResourceType
        {
            /// <summary>An image object</summary>
            Image,
            /// <summary>An embedded font object</summary>
            Font
        }
        /// <summary>
        /// Holds info about resource being saved separately to be passed in custom resource saving callback handler 
        /// </summary>
        public class ResourceSavingInfo
        {
            /// <summary>
            /// The resource type is fixed at construction. SupposedFileName, ContentStream and
            /// CustomProcessingCancelled are public fields that a saving handler may overwrite.
            /// </summary>
            internal ResourceSavingInfo(SaveOptions.NodeLevelResourceType type)
            {
                this.resourceType = type;
            }

/// <summary>Resource type to be saved</summary>
            public SaveOptions.NodeLevelResourceType ResourceType
            {
                get { return this.resourceType; }
            }
            private SaveOptions.NodeLevelResourceType resourceType;

            /// <summary>Default resource file name to be saved into. You can change it for saving in custom handler</summary>
            public string SupposedFileName;
            /// <summary>Is resource is saved to a stream, this is a target stream instead of the file</summary>
            public Stream ContentStream;
            /// <summary>Flag to be set by the custom resource saving handler after custom processing to prevent default resource saving</summary>
            public bool CustomProcessingCancelled;
        }
	}
}
