using System;
using DraneZo.Conversion;

namespace DraneZo
{
    /// <summary>
    /// PsSaveOptions class is used for saving PDF to Ps.
    /// </summary>
    public class PsSaveOptions : UnifiedSaveOptions
    {
        /// <summary>
        /// Fonts are embedded by default.
        /// </summary>
        private bool _embedFont = true;
        /// <summary>
        /// Default substitute font file for fonts that are not found as TTF.
        /// </summary>
        private String _embedFontAs = "Arial.ttf";
        /// <summary>
        /// Инициализация параметров при записи PostScript файла
        /// </summary>
        public PsSaveOptions() : base()
        {
            // The parameterless constructor always produces PostScript output.
            this._outputFormat = DraneZo.SaveFormat.Ps;
        }


        /// <summary>
        /// Инициализация параметров нового файла
        /// </summary>
        public PsSaveOptions(SaveFormat saveFormat)
        {
            // Only Ps and Eps are accepted. Any other format throws ArgumentException, so an
            // options object is never created with an unsupported format.
            if (saveFormat == DraneZo.SaveFormat.Eps || saveFormat == DraneZo.SaveFormat.Ps)
                this._outputFormat = saveFormat;
            else
                throw new ArgumentException("Only Ps or Eps output format is allowed.");
        }

        /// <summary>
        /// True to embed all fonts to the document.
        /// </summary>
        public bool EmbedFont
        {
            get
            {
                return this._embedFont;
            }
            set
            {
                this._embedFont = value;
            }
        }

        /// <summary>
        /// Gets or sets the font that should substitute fonts that are not found as TTF.
        /// </summary>
        public String EmbedFontAs
        {
            get
            {
                return this._embedFontAs;
            }
            set
            {
                // The value is stored as given, with no check for null or an empty name.
                this._embedFontAs = value;
            }
        }
    }
}
