namespace GalnoRas.Watermark.Options.WordProcessing
{
    /// <summary>
    /// Watermarking options that allow to watermark specified section. Available for DOC, DOCX, DOT, DOTX, FLATOPC, ODT, RTF, OTT, WORDML, MD, HTML and MHTML documents.
    /// </summary>
    public sealed class WordProcessingWatermarkSectionOptions : WordProcessingWatermarkBaseOptions
    {
        private int sectionIndex;

        /// <summary>
        /// Initializes a new instance of the <see cref="WordProcessingWatermarkSectionOptions" /> class.
        /// </summary>
        public WordProcessingWatermarkSectionOptions()
        {
            // The index starts at -1. The setter stores any int, negative values included, without
            // a range check.
            SectionIndex = -1;
        }

        /// <summary>
        /// Gets or sets an index of a section where to put watermark.
        /// </summary>
        public int SectionIndex
        {
            get { return sectionIndex; }
            set { sectionIndex = value; }
        }
    }
}
