using System;

namespace DraneZo.AI
{
    /// <summary>
    /// Text-recognition result for one page; sorting a list of these orders it by page number.
    /// </summary>
    public class OcrDetail : IComparable<OcrDetail>
    {
        #region Public Properties

        /// <summary>
        /// Gets or sets the page number
        /// </summary>
        public int PageNumber { get; set; }

        /// <summary>
        /// Gets or sets the ready status
        /// </summary>
        public bool Success { get; set; }

        /// <summary>
        /// Gets or sets the extracted text
        /// </summary>
        public string ExtractedText { get; set; }

        /// <summary>
        /// Gets or sets the error message
        /// </summary>
        public string ErrorMessage { get; set; }

        /// <summary>
        /// Gets or sets the usage information
        /// </summary>
        public Usage Usage { get; set; }

        #endregion Public Properties

        #region Public Methods

        /// <summary>
        /// Compares this object to another for sorting
        /// </summary>
        /// <param name="other">The object to compare with</param>
        /// <returns>A value indicating the relative order of the objects</returns>
        public int CompareTo(OcrDetail other)
        {
            // Any instance sorts after null, as the IComparable convention expects.
            if (other == null)
            {
                return 1;
            }

            // Only page numbers are compared, so two results for the same page compare equal
            // whatever their text or status.
            return this.PageNumber.CompareTo(other.PageNumber);
        }

        #endregion Public Methods
    }
}
