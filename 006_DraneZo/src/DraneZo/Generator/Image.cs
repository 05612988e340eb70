/*
 * Image is a paragraph that carries an ImageInfo describing the picture source and its text
 * settings, plus its own layout state: scale factors, rotation, opacity, position, stacking order
 * and hyperlink. Each constructor zeroes width and height, seeds the text settings (fixed
 * defaults, or copied from a Section or HeaderFooter) and stamps an auto number from a counter
 * shared by every instance. Setting Opacity creates an EffectAtRender when none exists and pushes
 * the value into it. CompleteClone builds a fresh Image through the parameterless constructor and
 * copies or clones state onto it field by field. The rotation helpers report how much the bounding
 * box grows at the current angle.
 */
namespace DraneZo.Generator
{
    using System;
    using System.Drawing;

    /// <summary>
    /// Represents image of a paragraph, section or HeaderFooter
    /// </summary>
    [Obsolete("DraneZo.Generator namespace is obsolete")]
    public class Image : Paragraph, IImageWithHyperlink
    {
        /// <summary>
        /// Shared by every Image; each constructor increments it and then copies it into
        /// autoNumber, so the first Image built gets 1, the next 2, and so on.
        /// </summary>
        internal static int instanceCounter;
        // image info
        private ImageInfo imageInfo = new ImageInfo();
        /// <summary>
        /// The scale factors default to 1, and their setters reject zero or negative values with an
        /// ApplicationException.
        /// </summary>
        private float scaleX = 1f;
        private float imageScale = 1f;
        /// <summary>
        /// Defaults to 72; the VectorGraphicsRenderingDPI setter accepts only values above 0 and up
        /// to 10000.
        /// </summary>
        private float vectorGraphicsRenderingDpi = 72f;
        private float scaleY = 1f;
        private GraphNotes imageNotes;
        private float opacity = 1f;
        private bool isNeedRepeating;
        /// <summary>
        /// Stays null until Opacity is set or SetEffect is called, so readers must allow for a
        /// missing effect.
        /// </summary>
        private EffectAtRender effect;
        private bool isImageFitToRowHeight;
        /// <summary>
        /// isProcessed and renderIndex are not copied by CompleteClone, so a clone starts with
        /// false and -1.
        /// </summary>
        private bool isProcessed;
        private float rotatingAngle;
        internal float positionX;
        internal float positionY;
        private Hyperlink hyperlink = new Hyperlink();
        internal bool isPlaced;
        internal int renderIndex = -1;
        private int zIndex;
        private int autoNumber;

        /// <summary>
        /// Public field rather than a property; CompleteClone copies it as its last step.
        /// </summary>
        public bool UseTOCasTargetList;

        /// <summary>
        /// Initializes a new instance of the Image class.
        /// </summary>
        public Image()
        {
            // Every constructor starts the paragraph at zero width and height, so an image has no
            // size until one is assigned.
            this.SetWidth(0f);
            this.SetHeight(0f);
            this.ImageInfo.TextInfo.CharSpace = 0f;
            this.ImageInfo.TextInfo.FontEncoding = "Ansi";
            this.ImageInfo.TextInfo.IsFontEmbedded = false;
            this.ImageInfo.TextInfo.FontName = "Arial";
            this.ImageInfo.TextInfo.FontSize = 12;
            this.ImageInfo.TextInfo.IsOverline = false;
            this.ImageInfo.TextInfo.RenderingMode = RenderingMode.FillText;
            this.ImageInfo.TextInfo.IsStrikeOut = false;
            this.ImageInfo.TextInfo.IsUnderline = false;
            this.ImageInfo.TextInfo.WordSpace = 0f;
            // The text colour is black only in this constructor; the Section and HeaderFooter
            // constructors do not assign Color.
            this.ImageInfo.TextInfo.Color = new Color(System.Drawing.Color.Black);
            this.ImageNotes = new GraphNotes();
            instanceCounter++;
            this.autoNumber = instanceCounter;
        }

        /// <summary>
        /// Initializes a new instance of the Image class.
        /// </summary>
        /// <param name="section">The section.</param>
        public Image(Section section)
        {
            this.SetWidth(0f);
            this.SetHeight(0f);
            // The section's text settings are copied one field at a time, so later changes to the
            // section do not reach this image.
            this.ImageInfo.TextInfo.CharSpace = section.TextInfo.CharSpace;
            this.ImageInfo.TextInfo.FontEncoding = section.TextInfo.FontEncoding;
            this.ImageInfo.TextInfo.IsUnicode = section.TextInfo.IsUnicode;
            this.ImageInfo.TextInfo.TruetypeFontFileName = section.TextInfo.TruetypeFontFileName;
            this.ImageInfo.TextInfo.IsFontEmbedded = section.TextInfo.IsFontEmbedded;
            this.ImageInfo.TextInfo.FontName = section.TextInfo.FontName;
            this.ImageInfo.TextInfo.FontSize = section.TextInfo.FontSize;
            this.ImageInfo.TextInfo.IsOverline = section.TextInfo.IsOverline;
            this.ImageInfo.TextInfo.RenderingMode = section.TextInfo.RenderingMode;
            this.ImageInfo.TextInfo.IsStrikeOut = section.TextInfo.IsStrikeOut;
            this.ImageInfo.TextInfo.IsUnderline = section.TextInfo.IsUnderline;
            this.ImageInfo.TextInfo.WordSpace = section.TextInfo.WordSpace;
            // This runs after the field copies, so any setting it also writes ends up with the
            // section's value from this call.
            TextInfoHelper.CopyExtendedSettings(this.ImageInfo.TextInfo, section.TextInfo);
            this.ImageNotes = new GraphNotes();
            instanceCounter++;
            this.autoNumber = instanceCounter;
        }

        /// <summary>
        /// Initializes a new instance of the Image class.
        /// </summary>
        /// <param name="hf">The HeaderFooter.</param>
        public Image(HeaderFooter hf)
        {
            this.SetWidth(0f);
            this.SetHeight(0f);
            // Same sequence as the Section constructor, with the HeaderFooter as the source of the
            // text settings.
            this.ImageInfo.TextInfo.CharSpace = hf.TextInfo.CharSpace;
            this.ImageInfo.TextInfo.FontEncoding = hf.TextInfo.FontEncoding;
            this.ImageInfo.TextInfo.IsUnicode = hf.TextInfo.IsUnicode;
            this.ImageInfo.TextInfo.TruetypeFontFileName = hf.TextInfo.TruetypeFontFileName;
            this.ImageInfo.TextInfo.IsFontEmbedded = hf.TextInfo.IsFontEmbedded;
            this.ImageInfo.TextInfo.FontName = hf.TextInfo.FontName;
            this.ImageInfo.TextInfo.FontSize = hf.TextInfo.FontSize;
            this.ImageInfo.TextInfo.IsOverline = hf.TextInfo.IsOverline;
            this.ImageInfo.TextInfo.RenderingMode = hf.TextInfo.RenderingMode;
            this.ImageInfo.TextInfo.IsStrikeOut = hf.TextInfo.IsStrikeOut;
            this.ImageInfo.TextInfo.IsUnderline = hf.TextInfo.IsUnderline;
            this.ImageInfo.TextInfo.WordSpace = hf.TextInfo.WordSpace;
            TextInfoHelper.CopyExtendedSettings(this.ImageInfo.TextInfo, hf.TextInfo);
            this.ImageNotes = new GraphNotes();
            instanceCounter++;
            this.autoNumber = instanceCounter;
        }

        /// <summary>
        /// Gets or sets image information such as image type, path name, size, title and more.
        /// </summary>
        public ImageInfo ImageInfo
        {
            get { return this.imageInfo; }
            set { this.imageInfo = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [need repeating].
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [need repeating]; otherwise, <c>false</c>.
        /// </value>
        public bool IsNeedRepeating
        {
            get { return this.isNeedRepeating; }
            set { this.isNeedRepeating = value; }
        }

        /// <summary>
        /// Gets or sets complete image notes.
        /// </summary>
        public GraphNotes ImageNotes
        {
            get { return this.imageNotes; }
            set { this.imageNotes = value; }
        }

        /// <summary>
        /// Gets or sets image width.
        /// </summary>
        public float ImageWidth
        {
            // Width and height are the inherited paragraph size, reached through GetWidth and
            // SetWidth rather than a field of this class.
            get { return this.GetWidth(); }
            set { this.SetWidth(value); }
        }

        internal float GetScaleX()
        {
            return this.scaleX;
        }

        internal void SetScaleX(float value)
        {
            // A scale of 0.5 is stored as given; 0 or -1 throws before the field changes, so the
            // previous value is kept.
            if (value <= 0f)
            {
                throw new ApplicationException("swf:fx -> " + value);
            }

            this.scaleX = value;
        }

        /// <summary>
        /// Gets or sets image height.
        /// </summary>
        public float ImageHeight
        {
            get { return this.GetHeight(); }
            set { this.SetHeight(value); }
        }

        /// <summary>
        /// Gets or sets a value indicating image scale.
        /// </summary>
        public float ImageScale
        {
            get { return this.imageScale; }
            set
            {
                // Same rule as the axis scales: only strictly positive values are stored.
                if (value <= 0f)
                {
                    throw new ApplicationException("swf:fx -> " + value);
                }

                this.imageScale = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether image is fit to row height.
        /// </summary>
        public bool IsImageFitToRowHeight
        {
            get { return this.isImageFitToRowHeight; }
            set { this.isImageFitToRowHeight = value; }
        }

        /// <summary>
        /// Gets or sets vector graphics rendering DPI.
        /// </summary>
        public float VectorGraphicsRenderingDPI
        {
            get { return this.vectorGraphicsRenderingDpi; }

            set
            {
                // The value must lie in the range (0, 10000]: 10000 is accepted, while 0 or
                // 10000.5 throws and the old DPI stays.
                int maxAllowedValue = 10000;
                if (value <= 0 || value > 10000)
                {
                    throw new ApplicationException("swf:vh " + maxAllowedValue + "px vp " + value + "d f.");
                }

                this.vectorGraphicsRenderingDpi = value;
            }
        }

        internal float GetScaleY()
        {
            return this.scaleY;
        }

        internal void SetScaleY(float value)
        {
            if (value <= 0f)
            {
                throw new ApplicationException("swf:fx -> " + value);
            }

            this.scaleY = value;
        }

        internal void SetEffect(EffectAtRender value)
        {
            this.effect = value;
        }

        internal EffectAtRender GetEffect()
        {
            return this.effect;
        }

        /// <summary>
        /// Gets or sets image opacity.
        /// </summary>
        public float Opacity
        {
            get { return this.opacity; }

            set
            {
                // The value is stored without a range check, and it is also written into the
                // effect, which is created here if it is missing.
                this.opacity = value;
                if (this.effect == null)
                {
                    this.effect = new EffectAtRender();
                }

                this.effect.SetOpacity(value);
            }
        }

        internal bool IsProcessed()
        {
            return this.isProcessed;
        }

        internal void SetProcessed(bool value)
        {
            this.isProcessed = value;
        }

        /// <summary>
        /// Completely clones the object.
        /// </summary>
        /// <returns></returns>
        public override object CompleteClone()
        {
            // The parameterless constructor runs, so the static counter advances and the clone
            // receives a new AutoNumber instead of the source's.
            Image image = new Image();
            image.IsNeedRepeating = this.IsNeedRepeating;
            image.ImageHeight = this.imageInfo.FixHeight;
            // The cloned ImageInfo replaces the one built by the constructor, so the default Arial
            // text settings are discarded.
            image.ImageInfo = (ImageInfo)this.ImageInfo.Clone();
            image.ImageNotes = (GraphNotes)this.ImageNotes.Clone();
            image.ImageScale = this.ImageScale;
            if (this.Margin != null)
            {
                image.Margin = (MarginInfo)this.Margin.Clone();
            }

            // The copied width and height are cleared again whenever the file type is known.
            // ImageWidth and ImageHeight are then set from FixWidth and FixHeight, so those values
            // are written last in either case.
            image.SetWidth(this.GetWidth());
            image.SetHeight(this.GetHeight());
            if (image.ImageInfo.ImageFileType != ImageFileType.Unknown)
            {
                image.SetWidth(0f);
                image.SetHeight(0f);
            }

            image.ImageWidth = this.imageInfo.FixWidth;
            image.ImageHeight = this.imageInfo.FixHeight;
            // The reference is assigned, not cloned, so the clone and the source share one
            // Hyperlink object.
            image.Hyperlink = this.Hyperlink;
            image.Opacity = this.Opacity;
            // The container info and placement come through the inherited accessors, so the clone
            // reports the same container and placement as the source.
            image.SetContainerInfo(base.GetContainerInfo());
            image.SetPlacement(this.GetPlacement());
            image.ImageScale = this.imageScale;
            image.positionY = this.positionY;
            image.positionX = this.positionX;
            // The source's scale values already passed the positive check, so these setters do not
            // throw on copy.
            image.SetScaleY(this.GetScaleY());
            image.SetScaleX(this.GetScaleX());
            image.IsKeptWithNext = this.IsKeptWithNext;
            image.IsKeptTogether = this.IsKeptTogether;
            image.isPlaced = this.isPlaced;
            image.ZIndex = this.ZIndex;
            image.RotatingAngle = this.RotatingAngle;
            // When the source has no ID, the clone keeps whatever ID its constructor left.
            if (this.ID != null)
            {
                image.ID = this.ID;
            }

            // Left, Top and the reference paragraph matter only for non-normal positioning, so
            // they are copied only in that case.
            if (this.PositioningType != ParagraphPosition.Normal)
            {
                image.PositioningType = this.PositioningType;
                image.Left = this.Left;
                image.Top = this.Top;
                image.ReferenceParagraphID = this.ReferenceParagraphID;
            }

            image.IsInList = this.IsInList;
            // The clone keeps its own effect from the Opacity assignment. If the source has none,
            // the clone has none too, while its opacity field still holds the copied value.
            if (this.GetEffect() == null)
            {
                image.SetEffect(null);
            }
            image.UseTOCasTargetList = this.UseTOCasTargetList;
            return image;
        }

        /// <summary>
        /// A creates FromSystemImage.
        /// </summary>
        /// <param name="systemImage">A systemImage value.</param>
        /// <returns>Return a value.</returns>
        public static Image FromSystemImage(System.Drawing.Image systemImage)
        {
            // Only SystemImage is set; every other setting keeps the parameterless constructor's
            // defaults, including zero width and height.
            Image image = new Image();
            image.ImageInfo.SystemImage = systemImage;
            return image;
        }

        /// <summary>
        /// Gets or sets Hyperlink object.
        /// </summary>
        public Hyperlink Hyperlink
        {
            get { return this.hyperlink; }
            set { this.hyperlink = value; }
        }

        /// <summary>
        /// Gets or sets ZIndex.
        /// </summary>
        public int ZIndex
        {
            get { return this.zIndex; }
            set { this.zIndex = value; }
        }

        /// <summary>
        /// Gets or sets the image rotating angle, in degrees.
        /// </summary>
        public float RotatingAngle
        {
            get { return this.rotatingAngle; }
            set { this.rotatingAngle = value; }
        }

        internal float GetRotatedHeightIncrease()
        {
            // The angle is converted from degrees to radians and made positive, so -30 and 30 give
            // the same result. The return is w·sin + h·cos − h: for w=100, h=50 at 90°, 100·1 +
            // 50·0 − 50 = 50; at 0° it is 0.
            double angle = this.rotatingAngle / 180 * System.Math.PI;
            if (angle < 0)
            {
                angle = -angle;
            }

            return (this.GetWidth() * (float)System.Math.Sin(angle)) + (this.GetHeight() * (float)System.Math.Cos(angle)) - this.GetHeight();
        }

        internal float GetRotatedWidthIncrease()
        {
            // Mirror of the height case, w·cos + h·sin − w: for w=100, h=50 at 30°, 100·0.866 +
            // 50·0.5 − 100 ≈ 11.6.
            double angle = (this.rotatingAngle / 180) * System.Math.PI;
            if (angle < 0)
            {
                angle = -angle;
            }

            return (this.GetWidth() * (float)System.Math.Cos(angle)) + (this.GetHeight() * (float)System.Math.Sin(angle)) - this.GetWidth();
        }

        /// <summary>
        /// Gets or sets the auto number.
        /// </summary>
        public int AutoNumber
        {
            get { return this.autoNumber; }
            set { this.autoNumber = value; }
        }

        /// <summary>
        /// The explicit interface member returns the same object as the Hyperlink property.
        /// </summary>
        Hyperlink IImageWithHyperlink.GetHyperlink()
        {
            return this.Hyperlink;
        }
    }
}
