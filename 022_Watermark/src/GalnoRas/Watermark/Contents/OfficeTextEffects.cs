namespace GalnoRas.Watermark.Contents
{
    /// <summary>
    /// Represents effects applied to text.
    /// </summary>
    public abstract class OfficeTextEffects : DimensionValidatorBase
    {
        private OfficeLineFormat lineFormat;

        /// <summary>
        /// Initializes a new instance of the <see cref="OfficeTextEffects"/> class.
        /// </summary>
        protected internal OfficeTextEffects()
        {
            // The outline starts as a default line format with Enabled set to false, so text has
            // no stroke until it is enabled.
            LineFormat = new OfficeLineFormat();
            LineFormat.Enabled = false;
        }

        /// <summary>
        /// Gets or sets the stroke that is used to outline the text.
        /// </summary>
        /// <value>
        /// The stroke that is used to outline the text.
        /// </value>
        public OfficeLineFormat LineFormat { get => lineFormat; set => lineFormat = value; }
    }
}
