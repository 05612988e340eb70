using System;
namespace DraneZo
{
    /// <summary>
    /// Represents the save options that allow to export of a PS document. See the DraneZo documentation for more information on exporting.
    /// </summary>
    public class PsSaveOptions : UnifiedSaveOptions
    {
        /// <summary>
        /// Fonts are embedded by default.
        /// </summary>
        private bool embedFont = true;
        /// <summary>
        /// Courier is used as the embedded font name unless it is changed. It only applies while
        /// EmbedFont is true.
        /// </summary>
        private string embedFontAs = "Courier";

        /// <summary>
        /// Initializes a new instance of the <see cref="PsSaveOptions" /> class.
        /// </summary>
        public PsSaveOptions()
        {
            // The parameterless constructor targets PS, not EPS.
            this.SaveFormat = SaveFormat.Ps;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PsSaveOptions" /> class.
        /// </summary>
        public PsSaveOptions(SaveFormat saveFormat)
        {
            // Only Ps and Eps are accepted. Any other format throws, so these constructors never
            // produce options for another format.
            if (saveFormat == SaveFormat.Eps || saveFormat == SaveFormat.Ps)
            {
                this.SaveFormat = saveFormat;
            }
            else
            {
                throw new ArgumentException("This class is used for PS/EPS save formats only");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether embed font for Postscript file or not. 
        /// </summary>
        /// <remarks>It's recommended to set this property to true due to avoid displaying symbols as boxes</remarks>
        public bool EmbedFont 
        { 
            get => this.embedFont;
            set => this.embedFont = value; 
        }

        /// <summary>
        /// Gets or sets a name of the embedded font. This property is used when EmbedFont is set to true. 
        /// </summary>
        public string EmbedFontAs 
        { 
            get => this.embedFontAs;
            set => this.embedFontAs = value; 
        }
    }
}
