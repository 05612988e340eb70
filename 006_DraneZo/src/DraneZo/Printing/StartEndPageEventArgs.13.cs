/*
 * Carries one page event's position: page number and page total, copy number and copy total. The
 * values are fixed in the constructor and readable only through the readonly fields.
 */
using System;

namespace DraneZo.Printing
{
    public sealed class StartEndPageEventArgs : EventArgs
    {
        public readonly int CurrentPage;
        public readonly int TotalPages;
        public readonly int CurrentCopy;
        public readonly int TotalCopies;

        public StartEndPageEventArgs(int currentPage, int totalPages, int currentCopy, int totalCopies)
        {
            CurrentPage = currentPage;
            TotalPages = totalPages;
            CurrentCopy = currentCopy;
            TotalCopies = totalCopies;
        }
    }
}
