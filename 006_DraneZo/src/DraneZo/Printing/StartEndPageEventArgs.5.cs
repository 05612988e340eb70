/*
 * Carries the current and total page and copy counters for page start and end events as read-only
 * fields, stored exactly as passed with no range checks.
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
