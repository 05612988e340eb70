using System;

namespace DraneZo
{
    /// <summary>
    /// Represents a set of options that can be applied while saving PDF file in PS or EPS format.
    /// </summary>
    public class PsSaveOptions : UnifiedSaveOptions
    {
        /// <summary>
        /// Fonts are embedded unless this is turned off.
        /// </summary>
        private bool embedFont = true;
        private string embedFontAs = StringTable.cpps(-1036404408);

        /// <summary>
        /// Initializes a new instance of the <see cref="DraneZo.PsSaveOptions" /> class.
        /// </summary>
        public PsSaveOptions()
        {
            // The parameterless form always targets PS; pass a SaveFormat to get EPS.
            hcuo = Pdf.SaveFormat.Ps;
        }

        public PsSaveOptions(SaveFormat saveFormat)
        {
            // Only Eps and Ps are accepted. Any other format throws ArgumentException before a
            // format is stored.
            if (saveFormat == Pdf.SaveFormat.Eps || saveFormat == Pdf.SaveFormat.Ps)
            {
                hcuo = saveFormat;
            }
            else
            {
                throw new ArgumentException(StringTable.cpps(-1036404398));
            }
        }
        /// <summary>
        /// Gets or sets a value indicating whether fonts are included in conversion result in specified <see cref="DraneZo.SaveFormat" />. The default value is true.
        /// </summary>
        public bool EmbedFont
        {
            get
            {
                return embedFont;
            }

            set
            {
                embedFont = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating the name of the embedded font.
        /// </summary>
        public string EmbedFontAs
        {
            get
            {
                return embedFontAs;
            }

            set
            {
                // Stored as given; null and empty names are accepted here.
                embedFontAs = value;
            }
        }
    }
}
