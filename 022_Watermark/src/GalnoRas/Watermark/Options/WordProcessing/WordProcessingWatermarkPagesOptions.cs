namespace GalnoRas.Watermark.Options.WordProcessing
{
    /// <summary>
    /// Watermarking options that allow to watermark specified pages. Available for DOC, DOCX, DOT, DOTX, FLATOPC, ODT, RTF, OTT, WORDML, MD, HTML and MHTML documents.
    /// </summary>
    public sealed class WordProcessingWatermarkPagesOptions : WordProcessingWatermarkBaseOptions
    {
        /// <summary>
        /// The page list is copied on both get and set, so an array the caller keeps cannot change
        /// the stored list afterwards.
        /// </summary>
        private int[] pageNumbers;

        /// <summary>
        /// Initializes a new instance of the <see cref="WordProcessingWatermarkPagesOptions" /> class.
        /// </summary>
        public WordProcessingWatermarkPagesOptions()
        {
            PageNumbers = null;
        }

        /// <summary>
        /// Get or sets an array of page numbers indexed from 0 to UBound(values) where the watermark should be applied.
        /// </summary>
        public int[] PageNumbers
        {
            get
            {
                if (pageNumbers == null)
                {
                    return null;
                }

                var temp = new int[pageNumbers.Length];
                for (var i = 0; i < pageNumbers.Length; i++)
                {
                    temp[i] = pageNumbers[i];
                }

                return temp;
            }
            set
            {
                if (value == null)
                {
                    pageNumbers = null;
                    return;
                }

                // Validation runs on the copy that will be stored. A null value clears the list,
                // and an empty array is accepted and stored.
                var temp = new int[value.Length];
                for (var i = 0; i < value.Length; i++)
                {
                    temp[i] = value[i];
                }

                // Every entry must be at least 1. A failing entry throws before the assignment
                // below, so the previous list stays in place.
                for (var i = 0; i < temp.Length; i++)
                {
                    ArgumentChecker.IsGreaterOrEqualThan(nameof(PageNumbers), temp[i], 1);
                }

                pageNumbers = temp;
            }
        }
    }
}
