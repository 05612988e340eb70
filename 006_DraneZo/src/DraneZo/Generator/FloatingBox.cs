using System;
using System.Security.Permissions;

namespace DraneZo.Generator
{
    /// <summary>
    /// Represent wrapper around paragraphs collection
    /// </summary>
    [Obsolete("DraneZo.Generator namespace is obsolete")]
    public class FloatingBox : Paragraph, System.ICloneable
    {
        private bool mIsNeedRepeating;
        /// <summary>
        /// Not assigned anywhere in this class.
        /// </summary>
        internal bool mIsNeedRepeatingSetted;
        private Paragraphs mParagraphs;        
        private BoxHorizontalPositioningType mBoxHorizontalPositioning;
        private BoxVerticalPositioningType mBoxVerticalPositioning;
        /// <summary>
        /// Becomes true only through the BoxWidth setter. The constructors and BoxHeight leave it
        /// unchanged.
        /// </summary>
        internal bool mAreSizePropertiesSettedByUser = false;
        /// <summary>
        /// Padding starts as a fresh MarginInfo, so Padding is non-null unless a caller assigns
        /// null.
        /// </summary>
        private MarginInfo mPadding = new MarginInfo();        
        private BoxHorizontalAlignmentType mBoxHorizontalAlignment;
        private BoxVerticalAlignmentType mBoxVerticalAlignment;
        private VerticalAlignmentType mTextVerticalAlignment;        
        private bool mIsExtraContentClip;
        private BorderInfo mBorderInfo;
        private DraneZo.Generator.Color mBackgroundColor;
        private VerticalTextRotationType mVerticalTextRotationType;
        /// <summary>
        /// 0 unless set. Its meaning for drawing order is decided elsewhere.
        /// </summary>
        private int mZIndex = 0;

        /// <summary>
        /// Initializes a new instance of the FloatingBox class.
        /// </summary>
        /// <param name="width">Width of the box.</param>
        /// <param name="height">Height of the box.</param>
        public FloatingBox(float width, float height)
        {
            // Uses the base SetWidth/SetHeight directly, so a size given here does not mark the
            // size as user-set, unlike assigning BoxWidth.
            SetWidth(width);
            SetHeight(height);
            Paragraphs = new Paragraphs();
        }

        /// <summary>
        /// Initializes a new instance of the FloatingBox class.
        /// </summary>
        public FloatingBox()
        {
            Paragraphs = new Paragraphs();
        }

        /// <summary>
        /// Gets or sets the width of this box.
        /// </summary>
        public float BoxWidth
        {
            get { return this.GetWidth(); }
            set
            {
                // Only width marks the size as user-set. Setting BoxHeight alone leaves
                // mAreSizePropertiesSettedByUser false.
                SetWidth(value);
                mAreSizePropertiesSettedByUser = true;
            }
        }

        /// <summary>
        /// Gets or sets the height of this box.
        /// </summary>       
        public float BoxHeight
        {
            get { return this.GetHeight(); }
            set
            {
                SetHeight(value);
            }
        }

        /// <summary>
        /// Gets or sets the flag indicating if repeating of current box is required.
        /// </summary>
        public bool IsNeedRepeating
        {
            get { return this.mIsNeedRepeating; }
            set
            {
                this.mIsNeedRepeating = value;
            }
        }
        /// <summary>
        /// Gets collection of paragraphs containing assigned text (paragraphs)
        /// </summary>
        public Paragraphs Paragraphs
        {
            get { return this.mParagraphs; }
            set
            {
                this.mParagraphs = value;
            }
        }

        /// <summary>
        /// Gets or sets the horizontal positioning of this box relatively page depended on page margins
        /// </summary>
        public BoxHorizontalPositioningType BoxHorizontalPositioning
        {
            get { return this.mBoxHorizontalPositioning; }
            set
            {
                this.mBoxHorizontalPositioning = value;
            }
        }

        /// <summary>
        /// Gets or sets the vertical positioning of this box relatively page depended on page margins
        /// </summary>
        public BoxVerticalPositioningType BoxVerticalPositioning
        {
            get { return this.mBoxVerticalPositioning; }
            set
            {
                this.mBoxVerticalPositioning = value;
            }
        }

        /// <summary>
        /// Gets or sets the horizontal alignment of the content in the box
        /// </summary>
        public BoxHorizontalAlignmentType BoxHorizontalAlignment
        {
            get { return this.mBoxHorizontalAlignment; }
            set
            {
                this.mBoxHorizontalAlignment = value;
            }
        }

        /// <summary>
        /// Gets or sets the vertical alignment of the content in the box
        /// </summary>
        public BoxVerticalAlignmentType BoxVerticalAlignment
        {
            get { return this.mBoxVerticalAlignment; }
            set
            {
                this.mBoxVerticalAlignment = value;
            }
        }

        /// <summary>
        /// Gets or sets the vertical text alignment
        /// </summary>
        public VerticalAlignmentType TextVerticalAlignment
        {
            get { return this.mTextVerticalAlignment; }
            set
            {
                this.mTextVerticalAlignment = value;
            }
        }

        /// <summary>
        /// Gets or sets the clipping flag of exteneded content in the box
        /// </summary>
        public bool IsExtraContentClip
        {
            get { return this.mIsExtraContentClip; }
            set
            {
                this.mIsExtraContentClip = value;
            }
        }

        /// <summary>
        /// Gets or sets the border properties of current box
        /// </summary>
        public BorderInfo Border
        {
            get { return this.mBorderInfo; }
            set
            {
                this.mBorderInfo = value;
            }
        }

        /// <summary>
        /// Gets or sets the background color of current box
        /// </summary>
        public Color BackgroundColor
        {
            get { return this.mBackgroundColor; }
            set
            {
                this.mBackgroundColor = value;
            }
        }

        /// <summary>
        /// Gets or sets a MarginInfo object which represents box padding information
        /// </summary>
        public MarginInfo Padding
        {
            get
            {
                return this.mPadding;
            }
            set
            {
                this.mPadding = value;
            }
        }

        /// <summary>
        /// Gets or sets the type of rotating text in the box
        /// </summary>
        public VerticalTextRotationType VerticalTextRotationAngle
        {
            get { return this.mVerticalTextRotationType; }
            set
            {
                this.mVerticalTextRotationType = value;
            }
        }

        /// <summary>
        /// Gets the value specify whether the box is raised or not while drawing in the page
        /// </summary>
        public int ZIndex
        {
            get { return this.mZIndex; }
            set
            {
                this.mZIndex = value;
            }
        }

        /// <summary>
        /// Creates a deep copy of current box.
        /// </summary>
        /// <returns>The copy of current box</returns>
        public object Clone()
        {
            // Copies layout settings only. The copy keeps the empty Paragraphs collection made by
            // its constructor; CompleteClone fills in the content. Only the properties assigned
            // below carry over.
            FloatingBox newText = new FloatingBox();

            // A null background or border stays null in the copy. Otherwise the copy gets its own
            // object, so later edits to one box do not show in the other.
            if (BackgroundColor != null)
            {
                newText.BackgroundColor = this.BackgroundColor.DeepClone() as Color;
            }
            if (Border != null)
            {
                newText.Border = this.Border.Clone() as BorderInfo;
            }
            newText.IsNeedRepeating = this.IsNeedRepeating;
            // Assigned through BoxWidth, so the copy always has mAreSizePropertiesSettedByUser
            // true, even if the original's width was never set by the user.
            newText.BoxHeight = this.BoxHeight;
            newText.BoxHorizontalAlignment = this.BoxHorizontalAlignment;
            newText.BoxHorizontalPositioning = this.BoxHorizontalPositioning;
            newText.BoxVerticalAlignment = this.BoxVerticalAlignment;
            newText.BoxVerticalPositioning = this.BoxVerticalPositioning;
            newText.VerticalTextRotationAngle = this.VerticalTextRotationAngle;
            newText.BoxWidth = this.BoxWidth;
            newText.IsKeptTogether = this.IsKeptTogether;
            newText.IsKeptWithNext = this.IsKeptWithNext;
            if (this.ID != null)
            {
                // The copy gets the original ID plus a suffix from the string table, so two boxes
                // do not share an ID. A null ID stays null.
                newText.ID = this.ID + StringTable.GetString(1640801694);
            }
            newText.IsDisabled = this.IsDisabled;
            newText.IsOnOddPage = this.IsOnOddPage;
            newText.Left = this.Left;
            if (Margin != null)
            {
                newText.Margin = this.Margin.Clone() as MarginInfo;                
            }
            if (Padding != null)
            {
                newText.Padding = this.Padding.Clone() as MarginInfo;
            }
            newText.PositioningType = this.PositioningType;
            // Copied as-is, so the copy is positioned relative to the same referenced paragraph as
            // the original.
            newText.ReferenceParagraphID = this.ReferenceParagraphID;
            newText.Top = this.Top;
            return newText;
        }

        /// <summary>
        /// Creates a completely independent copy of current paragraph for subsequent independent updates
        /// </summary>
        /// <returns>The new instance of current BasicParagraph class</returns>
        public override object CompleteClone()
        {
            // Starts from Clone and then puts back the unsuffixed ID. A complete clone therefore
            // shares its ID with the original.
            FloatingBox ftCopy = Clone() as FloatingBox;
            if (this.ID != null)
            {
                ftCopy.ID = this.ID;
            }
            // With null Paragraphs the copy keeps the empty collection from its constructor
            // instead of null.
            if (this.Paragraphs != null)
            {
                ftCopy.Paragraphs = new Paragraphs();
                // Only Text, Graph, Image and Table children are cloned. A paragraph of any other
                // kind is left out of the copy without an error.
                foreach (Paragraph p in Paragraphs)
                {
                    if (p is Text)
                    {
                        Text tp = p as Text;
                        Text newText = tp.CompleteClone() as Text;
                        ftCopy.Paragraphs.Add(newText);
                    }
                    else if (p is Graph)
                    {
                        Graph g = p as Graph;
                        Graph newGraph = g.CompleteClone() as Graph;
                        ftCopy.Paragraphs.Add(newGraph);
                    }
                    else if (p is Image)
                    {
                        Image img = p as Image;
                        Image newImg = img.CompleteClone() as Image;
                        ftCopy.Paragraphs.Add(newImg);
                    }
                    else if (p is Table)
                    {
                        Table tb = p as Table;
                        Table newTable = tb.CompleteClone() as Table;
                        ftCopy.Paragraphs.Add(newTable);
                    }
                }               
            }
            return ftCopy;
        }
    }
}
