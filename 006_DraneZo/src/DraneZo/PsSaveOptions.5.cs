using System;

namespace DraneZo
{
    /// <summary>
    /// Provides additional options for saving <see cref="T:DraneZo.Document" /> to a Ps or Eps file.
    /// </summary>
    public class PsSaveOptions : UnifiedSaveOptions
    {
        private bool _embedFont = true;
        /// <summary>
        /// Substitute font name used when EmbedFontAs is not set; its setter accepts any string,
        /// including null.
        /// </summary>
        private string _embedFontAs = "Courier";

        /// <summary>
        /// Initializes a new instance of the <see cref="T:DraneZo.PsSaveOptions" /> class.
        /// </summary>
        public PsSaveOptions()
        {
            // This constructor always selects PS; EPS needs the SaveFormat overload.
            OutputFormat = SaveFormat.Ps;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="T:DraneZo.PsSaveOptions" /> class.
        /// </summary>
        /// <param name="saveFormat">The format that the file will be saved. Can be PS or EPS only.</param>
        public PsSaveOptions(SaveFormat saveFormat)
        {
            // Any other format throws before OutputFormat is set, so an instance only ever holds
            // Ps or Eps.
            if (saveFormat != SaveFormat.Eps && saveFormat != SaveFormat.Ps)
                throw new ArgumentException("saveFormat must be EPS or PS");
            OutputFormat = saveFormat;
        }

        /// <summary>
        /// Gets or sets a value indicating whether the font should be embedded. The default value is true.
        /// </summary>
        public bool EmbedFont
        {
            get => _embedFont;
            set => _embedFont = value;
        }

        /// <summary>
        /// Gets or sets a name of font which will be used instead original font. Default is Courier.
        /// </summary>
        public string EmbedFontAs
        {
            get => _embedFontAs;
            set => _embedFontAs = value;
        }
    }
}
