using System;
using System.Text.Json.Serialization;

namespace DraneZo.AI
{
    /// <summary>
    /// Represents the detailed result of an OCR operation for a specific document page,
    /// including extracted text, success status, error message, and token usage.
    /// </summary>
    public class OcrDetail: IComparable<OcrDetail> 
    {
        /// <summary>
        /// Gets or sets the page number associated with this OCR result.
        /// </summary>
        public int PageNumber { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the OCR operation was successful.
        /// </summary>
        public bool Success { get; set; }

        /// <summary>
        /// Gets or sets the extracted text from the page content.
        /// </summary>
        public string ExtractedText { get; set; }

        /// <summary>
        /// Gets or sets the error message if the OCR operation failed.
        /// </summary>
        public string ErrorMessage { get; set; }

        /// <summary>
        /// Gets or sets the usage data including token consumption.
        /// </summary>
        public Usage Usage { get; set; }

        /// <summary>
        /// Compares the current instance with another OcrDetail based on page number.
        /// </summary>
        /// <param name="other">Another OcrDetail to compare with.</param>
        /// <returns>
        /// An integer indicating whether this instance is less than, equal to, or greater than the other.
        /// </returns>
        public int CompareTo(OcrDetail other)
        {
            // Any instance ranks above null, so sorting a list that holds null entries puts them
            // first instead of throwing.
            if (other == null) return 1;
            // Ordering uses only the page number, so sorting restores page order (page 3 before
            // page 7) and two results for the same page compare equal whatever their text or
            // success.
            return PageNumber.CompareTo(other.PageNumber);
        }
    }
}
