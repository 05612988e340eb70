using System;
using System.Linq;

namespace DraneZo.AI
{
    /// <summary>
    /// Represents OCR (Optical Character Recognition) details for a page in a document.
    /// Implements <see cref="IComparable{T}"/> to allow sorting by page number.
    /// </summary>
    public class OcrDetail : IComparable<OcrDetail>
    {
        /// <summary>
        /// Gets or sets the page number in the document.
        /// </summary>
        public int PageNumber { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the OCR operation was successful for this page.
        /// </summary>
        public bool Success { get; set; }

        /// <summary>
        /// Gets or sets the text extracted from the page.
        /// </summary>
        public string ExtractedText { get; set; }

        /// <summary>
        /// Gets or sets the error message if OCR failed for this page.
        /// </summary>
        public string ErrorMessage { get; set; }

        /// <summary>
        /// Gets or sets the usage statistics for token consumption (if available).
        /// </summary>
        public Usage Usage { get; set; }

        /// <summary>
        /// Compares the current instance with another <see cref="OcrDetail"/> object and returns an integer that indicates whether the current instance precedes, follows, or occurs in the same position in the sort order as the other object.
        /// </summary>
        /// <param name="other">An <see cref="OcrDetail"/> object to compare with this instance.</param>
        /// <returns>
        /// A value that indicates the relative order of the objects being compared:
        /// <list type="bullet">
        /// <item><term>Less than zero</term><description>This instance precedes <paramref name="other"/> in the sort order.</description></item>
        /// <item><term>Zero</term><description>This instance occurs in the same position in the sort order as <paramref name="other"/>.</description></item>
        /// <item><term>Greater than zero</term><description>This instance follows <paramref name="other"/> in the sort order.</description></item>
        /// </list>
        /// If <paramref name="other"/> is <c>null</c>, the method returns a value greater than zero.
        /// </returns>
        public int CompareTo(OcrDetail other)
        {
            // A null other ranks below every instance, so an ascending sort puts null entries
            // first. This matches the contract in the summary above.
            if (other == null) return 1;
            // Only PageNumber decides the order, so Success, text and usage are ignored. Pages 3,
            // 1, 2 sort to 1, 2, 3. Two results for the same page compare as zero, and an unstable
            // sort such as List.Sort may then swap them. int.CompareTo does not subtract, so
            // extreme page numbers cannot overflow.
            return PageNumber.CompareTo(other.PageNumber);
        }
    }
}
