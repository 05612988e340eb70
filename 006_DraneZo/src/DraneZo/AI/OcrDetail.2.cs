using System;

namespace DraneZo.AI
{
    /// <summary>
    /// Represents the OCR result for a single page.
    /// Contains information about the page number, extracted text, success status, error messages, and usage metrics.
    /// </summary>
    public class OcrDetail : IComparable<OcrDetail>
    {
        /// <summary>
        /// Gets or sets the OCR page number.
        /// </summary>
        public int PageNumber { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the recognition was successful.
        /// </summary>
        public bool Success { get; set; }

        /// <summary>
        /// Gets or sets the OCR result text.
        /// </summary>
        public string ExtractedText { get; set; }

        /// <summary>
        /// Gets or sets the OCR error message.
        /// </summary>
        public string ErrorMessage { get; set; }

        /// <summary>
        /// Gets or sets usage statistics.
        /// </summary>
        public Usage Usage { get; set; }

        /// <summary>
        /// Orders results by page number, so a sorted list reads in page order; equal page numbers
        /// compare as equal.
        /// </summary>
        public int CompareTo(OcrDetail other)
        {
            // A null result sorts before any real one, as the IComparable contract expects.
            if (other == null)
                return 1;
            return PageNumber.CompareTo(other.PageNumber);
        }
    }
}
