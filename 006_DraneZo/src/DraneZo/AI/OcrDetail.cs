/*
 * Holds one page's extraction outcome (text or error, plus usage) and orders results by page
 * number.
 */
using DraneZo.AI;
using System;
using System.Security;

namespace DraneZo.AI
{
    public class OcrDetail : IComparable<OcrDetail>
    {
        public int PageNumber { get; set; }

		public bool Success { get; set; }

		public string ExtractedText { get; set; }

		public string ErrorMessage { get; set; }

		public Usage Usage { get; set; }

        public int CompareTo(OcrDetail other)
        {
            // A null other sorts first, so this instance compares greater.
            if (other == null)
            {
                return 1;
            }
            return PageNumber.CompareTo(other.PageNumber);
        }
    }
}
