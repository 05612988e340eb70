using GalnoRas.Watermark.Contents;

namespace GalnoRas.Watermark.Options.WordProcessing
{
    /// <summary>
    /// Represents watermark text effects for word processing documents.
    /// </summary>
    public sealed class WordProcessingTextEffects : OfficeTextEffects, IWordProcessingWatermarkEffects
    {
        /// <summary>
        /// Returns default WordProcessing text effects.
        /// </summary>
        public static readonly WordProcessingTextEffects Default = new WordProcessingTextEffects();

        /// <summary>
        /// To specify the flipping of a WordArt object.
        /// </summary>
        public WordProcessingFlipOrientation FlipOrientation { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="WordProcessingTextEffects"/> class.
        /// </summary>
        public WordProcessingTextEffects()
        {
            // Default is one shared static instance, so changing its FlipOrientation affects every
            // later user of Default. New instances start with no flip.
            this.FlipOrientation = WordProcessingFlipOrientation.None;
        }
    }
}
