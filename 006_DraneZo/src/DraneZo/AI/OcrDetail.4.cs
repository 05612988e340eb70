using System;

namespace DraneZo.AI
{
    public class OcrDetail : IComparable<OcrDetail>
    {
        public int PageNumber { get; set; }
        public bool Success { get; set;}
        public string ExtractedText { get; set; }
        public string ErrorMessage { get; set; }
        public Usage Usage { get; set; }

        /// <summary>
        /// Compares the current instance with another object of the same type and returns an integer that indicates their sort order.
        /// </summary>
        public int CompareTo(OcrDetail other)
        {
            // A null other sorts before this instance.
            if (other == null)
            {
                return 1;
            }
            // Ordering uses the page number only. Equal pages compare as 0, whatever their success
            // or text.
            return this.PageNumber.CompareTo(other.PageNumber);
        }
    }
}
