namespace GalnoRas.Watermark.Contents
{
    using GalnoRas.Watermark.Watermarks;

    /// <summary>
    /// Represents effects applied to picture.
    /// </summary>
    public abstract class OfficeImageEffects : DimensionValidatorBase
    {
        private double brightness;
        private double contrast;
        private OfficeLineFormat borderLineFormat;
        private bool grayScale;
        private Color chromaKey;

        /// <summary>
        /// Initializes a new instance of the <see cref="OfficeImageEffects"/> class.
        /// </summary>
        protected OfficeImageEffects()
        {
            // Brightness and contrast start at 0.5, the middle of their 0 to 1 range. The border
            // is created but disabled, so pictures have no border until Enabled is set.
            brightness = 0.5;
            contrast = 0.5;
            BorderLineFormat = new OfficeLineFormat();
            BorderLineFormat.Enabled = false;
        }

        /// <summary>
        /// Gets or sets border that is shown around picture.
        /// </summary>
        /// <value>
        /// The border that is shown around picture.
        /// </value>
        public OfficeLineFormat BorderLineFormat { get => borderLineFormat; set => borderLineFormat = value; }

        /// <summary>
        /// Gets or sets a value indicating whether image is converted to gray scale. The default value is <c>false</c>.
        /// </summary>
        /// <value>
        ///   <c>true</c> if image is converted to gray scale; otherwise, <c>false</c>.
        /// </value>
        public bool GrayScale { get => grayScale; set => grayScale = value; }

        /// <summary>
        /// Gets or sets a value specifying the color in the picture that is redefined as transparent. The default value is <c>null</c>.
        /// </summary>
        /// <value>
        /// The color in the picture that is redefined as transparent.
        /// </value>
        public Color ChromaKey { get => chromaKey; set => chromaKey = value; }

        /// <summary>
        /// Gets or sets the brightness adjustment to apply to the picture.
        /// </summary>
        /// <value>
        /// The brightness adjustment to apply to the picture.
        /// </value>
        public double Brightness
        {
            get => brightness;
            set
            {
                // The range check runs before the field is written, so a value outside 0 to 1
                // throws and the old brightness stays.
                ArgumentChecker.CheckRange(StringLookup.GetString(1145195239), value, 0, 1);
                brightness = value;
            }
        }

        /// <summary>
        /// Gets or sets the contrast adjustment value to apply to the picture.
        /// </summary>
        /// <value>
        /// The contrast adjustment value to apply to the picture.
        /// </value>
        public double Contrast
        {
            get => contrast;
            set
            {
                // The same 0 to 1 rule applies as for Brightness. A failed set leaves the old
                // contrast in place.
                ArgumentChecker.CheckRange(StringLookup.GetString(1145195239), value, 0, 1);
                contrast = value;
            }
        }
    }
}
