using DraneZo;

namespace DraneZo
{
    /// <summary>
    /// Represents PS save options.
    /// </summary>
    public class PsSaveOptions : UnifiedSaveOptions
    {
        /// <summary>
        /// Embedding stays on unless turned off.
        /// </summary>
        private bool _embedFont = true;
        /// <summary>
        /// The default replacement font is an absolute Windows path. Its summary ties it to
        /// EmbedFont being true.
        /// </summary>
        private string _embedFontAs = @"C:\Windows\Fonts\Arial.ttf";

        /// <summary>
        /// Creates save options object for PS save format.
        /// </summary>
        public PsSaveOptions() : base() => SaveFormat = DraneZo.SaveFormat.Ps;

        /// <summary>
        /// Creates save options object for specified format.
        /// </summary>
        /// <param name="saveFormat">Format to save document.</param>
        public PsSaveOptions(DraneZo.SaveFormat saveFormat)
        {
            // Only the two PostScript formats are accepted. Any other format throws
            // ArgumentException, so no object is produced. The parameterless constructor always
            // picks Ps.
            if (saveFormat == DraneZo.SaveFormat.Eps || saveFormat == DraneZo.SaveFormat.Ps)
            {
                SaveFormat = saveFormat;
            }
            else
            {
                throw new System.ArgumentException("PsSaveOptions: PostScript or Encapsulated PostScript file formats are allowed only.");
            }
        }

        /// <summary>
        /// Gets and sets the flag that indicates whether fonts should be embedded if possible.
        /// </summary>
        public bool EmbedFont { get => _embedFont; set => _embedFont = value; }
        
        /// <summary>
        /// Gets and sets the font path that should replace the original one. Make sure to set EmbedFont = true.
        /// </summary>
        public string EmbedFontAs { get => _embedFontAs; set => _embedFontAs = value; }
    }
}
