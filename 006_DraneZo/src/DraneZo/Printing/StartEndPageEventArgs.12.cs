/*
 * Carries current and total page and copy numbers in readonly fields, which the constructor sets
 * once and nothing changes afterwards.
 */
using System;

namespace DraneZo.Printing
{
    public sealed class StartEndPageEventArgs : EventArgs
    {
        public readonly int CurrentCopy;
        public readonly int CurrentPage;
        public readonly int TotalCopies;
        public readonly int TotalPages;

        public StartEndPageEventArgs(int currentPage, int totalPages, int currentCopy, int totalCopies)
        {
            CurrentPage = currentPage;
            TotalPages = totalPages;
            CurrentCopy = currentCopy;
            TotalCopies = totalCopies;
        }
    }
}
