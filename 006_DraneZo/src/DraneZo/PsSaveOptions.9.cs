using System;

namespace DraneZo
{
    /// <summary>
    /// Represents options for converting from PDF to PS/EPS.
    /// </summary>
    public class PsSaveOptions : UnifiedSaveOptions
    {
        /// <summary>
        /// All fonts are embedded unless EmbedFont is set to false.
        /// </summary>
        private bool _embedFont = true;
        /// <summary>
        /// Empty by default, so no embedding format is requested until EmbedFontAs is set.
        /// </summary>
        private string _embedFontName = string.Empty;
        #region Constructors
        /// <summary>
        /// Creates the instance of PSSave options.
        /// </summary>
        public PsSaveOptions()
        {
            // Without an explicit format the output is PostScript, not EPS.
            this.OutputFormat = SaveFormat.Ps;
        }

        /// <summary>
        /// Creates an instance of PSSave options with a desired document format (
        /// <see cref="SaveFormat"/>).
        /// </summary>
        /// <param name="saveFormat"> Desired format of the rendered document (see
        /// <see cref="SaveFormat"/>). </param>
        /// <exception cref="ArgumentException"> Throws if desired format is incorrect ( not
        /// <see cref="SaveFormat.Ps"/> or <see cref="SaveFormat.Eps"/>). </exception>
        public PsSaveOptions(SaveFormat saveFormat)
        {
            // Only Ps and Eps are accepted. Any other format throws before OutputFormat is
            // assigned.
            if (saveFormat == SaveFormat.Eps ||
                saveFormat == SaveFormat.Ps)
                this.OutputFormat = saveFormat;
            else
                throw new ArgumentException("Unsupported Save Format. Only EPS and Ps formats are allowed.");
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets a value indicating whether all fonts should be embedded.
        /// </summary>
        public bool EmbedFont
        {
            get { return _embedFont; }
            set { _embedFont = value; }
        }
        /// <summary>
        /// Determines how to save embedded fonts in PS file.
        /// </summary>
        public string EmbedFontAs
        {
            get { return _embedFontName; }
            set { _embedFontName = value; }
        }

        #endregion
    }
}
