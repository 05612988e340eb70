/*
 * Abstract base for save settings: a warning handler, a flag to close the response, glyph caching,
 * the output format and optional folders, layout, text and title values. The format has no public
 * setter, so only code in this assembly can fix it. The nested types describe resources being
 * saved and per-side margins and borders. MarginInfo and BorderInfo copy one common style into
 * four separate clones, so changing one side leaves the others as they are.
 */
using System;
using System.IO;

namespace DraneZo
{
    public abstract class SaveOptions
    {
        private IWarningCallback warningHandler = null;
        /// <summary>
        /// Defaults to true, unlike CacheGlyphs, which starts false.
        /// </summary>
        private bool closeResponse = true;
        /// <summary>
        /// Internal and read-only through SaveFormat, so the format can only be assigned by code
        /// inside the assembly.
        /// </summary>
        internal SaveFormat saveFormat;
        private bool cacheGlyphs = false;
        /// <summary>
        /// This and the fields below start null and are internal, so they are set only by code in
        /// the assembly.
        /// </summary>
        internal string outputFolder = null;
        internal string resourceFolder = null;
        internal string imageFolder = null;
        internal LayoutSettings layoutOptions = null;
        internal TextSettings textOptions = null;
        internal string documentTitle = null;

        /// <summary>
        /// Sets CacheGlyphs to false through the property, which matches the field's initial value.
        /// </summary>
        protected SaveOptions()
        {
            this.CacheGlyphs = false;
            return;
        }

        public IWarningCallback WarningHandler
        {
            get
            {
                return this.warningHandler;
            }
            set
            {
                this.warningHandler = value;
                return;
            }
        }

        public SaveFormat SaveFormat
        {
            get
            {
                return this.saveFormat;
            }
        }

        public bool CloseResponse
        {
            get
            {
                return this.closeResponse;
            }
            set
            {
                this.closeResponse = value;
                return;
            }
        }

        public bool CacheGlyphs
        {
            get
            {
                return this.cacheGlyphs;
            }
            set
            {
                this.cacheGlyphs = value;
                return;
            }
        }

        /// <summary>
        /// Border line styles with explicit values 0 to 8; BorderPartStyle uses Solid by default.
        /// </summary>
        public enum HtmlBorderLineType
        {
            /// <summary>
            /// No border
            /// </summary>		
            None = 0,
            /// <summary>
            /// The border consists of a series of dots
            /// </summary>		
            Dotted = 1,
            /// <summary>
            /// The border consists of a series of short line segments.
            /// </summary>		
            Dashed = 2,
            /// <summary>
            /// Solid border
            /// </summary>	
            Solid = 3,
            /// <summary>
            /// Double border. 
            /// </summary>	
            Double = 4,
            /// <summary>
            /// The border looks as though it were carved into the page
            /// </summary>		
            Groove = 5,
            /// <summary>
            /// The opposite of groove: the border looks as though it were coming out of the page.
            /// </summary>		
            Ridge = 6,
            /// <summary>
            /// Makes an box look like it is embedded in the page
            /// </summary>			
            Inset = 7,
            /// <summary>
            /// Makes an box look like it is coming out of the canvas
            /// </summary>			
            Outset = 8
        }

        /// <summary>
        /// Tells ResourceSavingInfo whether the resource is an image or a font.
        /// </summary>
        public enum NodeLevelResourceType
        {
            Image,
            Font
        }

        /// <summary>
        /// The resource kind is fixed by the internal constructor and can only be read. The file
        /// name, the content stream and the cancel flag are public fields that any holder of the
        /// instance can change.
        /// </summary>
        public class ResourceSavingInfo
        {
            private NodeLevelResourceType resourceType;
            public string SupposedFileName;
            public Stream ContentStream;
            public bool CustomProcessingCancelled;

            internal ResourceSavingInfo(NodeLevelResourceType resourceType)
                : base()
            {
                this.resourceType = resourceType;
                return;
            }

            public NodeLevelResourceType ResourceType
            {
                get
                {
                    return this.resourceType;
                }
            }
        }

        /// <summary>
        /// A margin in whole points plus an auto flag. Unlike border width, the value has no range
        /// check.
        /// </summary>
        public class MarginPartStyle
        {
            private bool isAuto;
            private int valueInPoints;

            internal MarginPartStyle(int valueInPoints, bool isAuto)
                : base()
            {
                this.valueInPoints = valueInPoints;
                this.isAuto = isAuto;
                return;
            }

            public bool IsAuto
            {
                get
                {
                    return this.isAuto;
                }
                set
                {
                    this.isAuto = value;
                    return;
                }
            }

            public int ValueInPoints
            {
                get
                {
                    return this.valueInPoints;
                }
                set
                {
                    this.valueInPoints = value;
                    return;
                }
            }

            /// <summary>
            /// Returns a new instance with the same two values, so the copies can be edited
            /// independently.
            /// </summary>
            internal MarginPartStyle Clone()
            {
                return new MarginPartStyle(this.valueInPoints, this.isAuto);
            }
        }

        public class MarginInfo
        {
            public MarginPartStyle TopMarginIfAny;
            public MarginPartStyle RightMarginIfAny;
            public MarginPartStyle BottomMarginIfAny;
            public MarginPartStyle LeftMarginIfAny;

            /// <summary>
            /// commonMargin must not be null, or the first Clone call throws a
            /// NullReferenceException. Each side gets its own copy, so setting
            /// TopMarginIfAny.ValueInPoints to 10 leaves the other three sides at the common value.
            /// The fields are public and can be replaced afterwards.
            /// </summary>
            public MarginInfo(MarginPartStyle commonMargin)
                : base()
            {
                this.TopMarginIfAny = commonMargin.Clone();
                this.RightMarginIfAny = commonMargin.Clone();
                this.BottomMarginIfAny = commonMargin.Clone();
                this.LeftMarginIfAny = commonMargin.Clone();
                return;
            }
        }

        public class BorderPartStyle
        {
            /// <summary>
            /// Starts at 1, the smallest width the setter accepts.
            /// </summary>
            private int widthInPoints = 1;
            public System.Drawing.Color Color = System.Drawing.Color.Black;
            public HtmlBorderLineType LineType = HtmlBorderLineType.Solid;

            public BorderPartStyle()
                : base()
            {
               
            }

            public int WidthInPoints
            {
                get
                {
                    return this.widthInPoints;
                }
                set
                {
                    // A value of 0 or less throws, for example "Width = 0, should not be less than
                    // 1 point"; 1 and above are stored.
                    if (value < 1)
                    {
                        throw new PdfException("Width = " + value.ToString() + ", should not be less than 1 point");
                    }
                    this.widthInPoints = value;
                    return;
                }
            }

            /// <summary>
            /// Width is copied through the property setter. The source width is already at least 1,
            /// so the check cannot throw here.
            /// </summary>
            internal BorderPartStyle Clone()
            {
                BorderPartStyle clone = new BorderPartStyle();
                clone.Color = this.Color;
                clone.WidthInPoints = this.WidthInPoints;
                clone.LineType = this.LineType;
                return clone;
            }
        }

        public class BorderInfo
        {
            public BorderPartStyle TopStyleIfAny;
            public BorderPartStyle LeftStyleIfAny;
            public BorderPartStyle RightStyleIfAny;
            public BorderPartStyle BottomStyleIfAny;

            /// <summary>
            /// Same scheme as MarginInfo: a null commonStyle throws on the first Clone, and each
            /// side receives an independent copy.
            /// </summary>
            public BorderInfo(BorderPartStyle commonStyle)
                : base()
            {
               
                this.TopStyleIfAny = commonStyle.Clone();
                this.LeftStyleIfAny = commonStyle.Clone();
                this.RightStyleIfAny = commonStyle.Clone();
                this.BottomStyleIfAny = commonStyle.Clone();
            }

            /// <summary>
            /// Returns false only when all four sides are null. The constructor fills every side,
            /// so this can happen only after callers set each public field to null.
            /// </summary>
            internal bool HasAnyStyle()
            {
                if (this.TopStyleIfAny == null && this.LeftStyleIfAny == null && this.RightStyleIfAny == null && this.BottomStyleIfAny == null)
                {
                    return false;
                }
                return true;
            }
        }
    }
}
