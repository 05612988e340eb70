using System;

namespace DraneZo
{
    /// <summary>
    /// Represents save options for a PS format.
    /// </summary>
    public class PsSaveOptions : UnifiedSaveOptions
    {
        /// <summary>
        /// Fonts are embedded unless turned off.
        /// </summary>
        private bool embedFont = true;
        /// <summary>
        /// Default embedding mode comes from the string table. The setter accepts any string,
        /// including null.
        /// </summary>
        private string embedFontAs = StringTable.axlb(1487811319);

        /// <summary>
        /// Initializes a new instance of the <see cref="PsSaveOptions"/> class.
        /// </summary>
        public PsSaveOptions()
        {
            // Without an argument the output format is always PS.
            hdcq = SaveFormat.Ps;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PsSaveOptions"/> class.
        /// </summary>
        /// <param name="saveFormat">Save format.</param>
        public PsSaveOptions(SaveFormat saveFormat)
        {
            // Only EPS and PS are accepted, so one options class serves both formats. Any other
            // format throws.
            if (saveFormat == SaveFormat.Eps || saveFormat == SaveFormat.Ps)
                hdcq = saveFormat;
            else
                throw new ArgumentException(StringTable.axlb(1487811265));
        }

        /// <summary>
        /// Gets or sets a value indicating whether a font should be embedded.
        /// </summary>
        public bool EmbedFont
        {
            get => embedFont;
            set => embedFont = value;
        }

        /// <summary>
        /// Gets or sets a value indicating how a font should be embedded.
        /// </summary>
        public string EmbedFontAs
        {
            get => embedFontAs;
            set => embedFontAs = value;
        }
    }
}
