using DraneZo.Text;

namespace DraneZo
{
    public class PsSaveOptions : UnifiedSaveOptions
    {
        private bool embedFont = true;
        /// <summary>
        /// Used when embedding is enabled but fails; the setter accepts any value, null included.
        /// </summary>
        private string embedFontAs = "NotoSans-Regular";

        public PsSaveOptions()
        {
            // The default constructor always targets Ps.
            this.hgrr = DraneZo.SaveFormat.Ps;
        }

        public PsSaveOptions(SaveFormat saveFormat)
        {
            // Only Eps and Ps are accepted; any other format throws before the format field is
            // set.
            if ((saveFormat != DraneZo.SaveFormat.Eps) && (saveFormat != DraneZo.SaveFormat.Ps))
            {
                throw new System.ArgumentException("Supports only Eps and Ps");
            }
            else
            {
                this.hgrr = saveFormat;
            }
        }

        /// <summary>
        /// Gets or sets value indicating whether fonts are embedded into the resulting PS or not.
        /// </summary>
        public bool EmbedFont
        {
            get { return this.embedFont; }
            set { this.embedFont = value; }
        }

        /// <summary>
        /// Gets or sets font name for EmbedFonts option. Applies if EmbedFonts is enabled but font embedding was not
        /// successful.
        /// </summary>
        public string EmbedFontAs
        {
            get { return this.embedFontAs; }
            set { this.embedFontAs = value; }
        }
    }
}
