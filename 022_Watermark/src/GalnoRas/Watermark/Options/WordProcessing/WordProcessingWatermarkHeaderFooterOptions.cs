using GalnoRas.Watermark.Contents;

namespace GalnoRas.Watermark.Options.WordProcessing
{
    /// <summary>
    /// Represents word processing watermarking options that will use for create Header-Footer watermark.
    /// </summary>
    public sealed class WordProcessingWatermarkHeaderFooterOptions : WordProcessingWatermarkBaseOptions
    {
        /// <summary>
        /// Gets and sets zero-based index of section from sections collection.
        /// </summary>
        public int SectionIndex { get; set; }

        /// <summary>
        /// Gets and sets type of header or footer
        /// </summary>
        public OfficeHeaderFooterType HeaderFooterType { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="WordProcessingWatermarkHeaderFooterOptions"/> class.
        /// </summary>
        public WordProcessingWatermarkHeaderFooterOptions()
        {
            // -1 lies outside the zero-based section range, so a caller targeting one section must
            // set this to 0 or above.
            this.SectionIndex = -1;
            // The primary header is the starting target for the watermark.
            this.HeaderFooterType = OfficeHeaderFooterType.HeaderPrimary;
        }
    }
}
