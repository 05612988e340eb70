using System;

namespace DraneZo
{
    /// <summary>
    /// Provides the specific options to save a pdf to PostScript.
    /// </summary>
    public class PsSaveOptions : Pdf.UnifiedSaveOptions
    {
        /// <summary>
        /// Embedding stays on unless it is turned off.
        /// </summary>
        private bool _embedFont = true;
        /// <summary>
        /// Fallback font name for fonts that fail to embed. The setter accepts null or empty
        /// without checks.
        /// </summary>
        private string _embedFontAs = "Courier New";
        
        /// <summary>
        /// PSSaveOptions constructor that specifies save format.
        /// </summary>        
        public PsSaveOptions()
        {
            // The parameterless form always targets Ps, never Eps.
            this.FileSaveFormat = Pdf.SaveFormat.Ps;
        }

        /// <summary>
        /// PSSaveOptions constructor that specifies save format.
        /// </summary>
        /// <param name="saveFormat">Ps or Eps</param>
        public PsSaveOptions(SaveFormat saveFormat)
        {
            // Only Ps and Eps are allowed. Any other format throws before FileSaveFormat is set.
            if (saveFormat != SaveFormat.Eps && saveFormat != SaveFormat.Ps)
            {
                throw new ArgumentException("saveFormat can be either 'SaveFormat.Ps' or 'SaveFormat.Eps'");
            }

            this.FileSaveFormat = saveFormat;
        }

        /// <summary>
        /// Gets the flag indicating if fonts should be embedded or not. fonts are embedded by default.
        /// </summary>
        public bool EmbedFont
        {
            get => _embedFont;
            set => _embedFont = value;
        }

        /// <summary>
        /// Gets a font name to be used to replace a font that failed to be embedded into PS. 
        /// Default by initial value is Courier New.
        /// </summary>
        public string EmbedFontAs
        {
            get => this._embedFontAs;
            set => this._embedFontAs = value;
        }
    }
}
