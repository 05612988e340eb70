namespace DraneZo
{
    /// <summary>
    /// Save options for PS and EPS file formats.
    /// </summary>
    public class PsSaveOptions : UnifiedSaveOptions
    {
        private bool _embedFont = true;
        /// <summary>
        /// Free-form string that the setter never checks. The documented values are T1 and
        /// Truetype.
        /// </summary>
        private string _embedFontAs = "Truetype";

        /// <summary>
        /// Initializes a new instance of the <see cref="PsSaveOptions"/> class.
        /// </summary>
        public PsSaveOptions() : base()
        {
            // Without an argument the format is always Ps.
            this.SaveFormat = SaveFormat.Ps;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PsSaveOptions"/> class.
        /// </summary>
        /// <param name="saveFormat"><see cref="SaveFormat"/> should be Ps or Eps format.</param>
        /// <exception cref="System.ArgumentException">Only Ps or Eps formats are possible</exception>
        public PsSaveOptions(SaveFormat saveFormat)
        {
            // Only Eps and Ps are accepted. Any other value throws before SaveFormat is set.
            if (saveFormat == SaveFormat.Eps || saveFormat == SaveFormat.Ps)
            {
                this.SaveFormat = saveFormat;
            }
            else
            {
                throw new System.ArgumentException("Only Ps or Eps formats are possible");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether embed or not embed.
        /// True if embed. False - if not embed. Default is True.
        /// </summary>
        public bool EmbedFont { get => _embedFont; set => _embedFont = value; }

        /// <summary>
        /// Gets or sets font embedding format.
        /// T1 - Type 1 format.
        /// Truetype - Truetype format.
        /// Default is Truetype.
        /// </summary>
        public string EmbedFontAs { get => _embedFontAs; set => _embedFontAs = value; }
    }
}
