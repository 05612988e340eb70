namespace Aspose.Font.Cff
{
    using Aspose.Font.CffDataProviders;

    /// <summary>
    /// The cff fonts settings class.
    /// </summary>
    public class CffFontsSettings
    {
        private CffUpdateStringIndexStrategy updateStringsStrategy;

        /// <summary>
        /// Initializes a new instance of the <see cref="CffFontsSettings"/> class.
        /// </summary>
        public CffFontsSettings()
        {
            // New strings are added as they are unless the caller chooses another strategy.
            this.UpdateStringsStrategy = CffUpdateStringIndexStrategy.AddStringAsIs;
        }

        /// <summary>
        /// Gets or sets update string index strategy in used when in <see cref="CffGlyphIdAction"/> is specified <see cref="CffGlyphIdAction.AddCharactersToSubsetCustomGlyphIds"/>.
        /// </summary>
        public CffUpdateStringIndexStrategy UpdateStringsStrategy
        {
            get { return this.updateStringsStrategy; }
            // No validation is done, so any enum value is stored.
            set { this.updateStringsStrategy = value; }
        }
    }
}
