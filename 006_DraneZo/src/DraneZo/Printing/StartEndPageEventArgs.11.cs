/*
 * Immutable event data for page and copy progress counters, set once through the constructor.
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

        /// <summary>
        /// Arguments are stored as given, with no range checks between current and total values.
        /// </summary>
        public StartEndPageEventArgs(int currentPage, int totalPages, int currentCopy, int totalCopies)
        {
            CurrentPage = currentPage;
            TotalPages = totalPages;
            CurrentCopy = currentCopy;
            TotalCopies = totalCopies;
        }
    }
}
