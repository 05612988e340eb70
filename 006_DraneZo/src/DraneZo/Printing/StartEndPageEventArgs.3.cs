using System;

namespace DraneZo.Printing
{
    /// <summary>
    /// Event data for page start and end. Every value is set once in the constructor and then
    /// read-only, so handlers cannot change the progress being reported.
    /// </summary>
    public sealed class StartEndPageEventArgs : EventArgs
    {
        /// <summary>
        /// Current printed page.
        /// </summary>
        public readonly int CurrentPage;

        /// <summary>
        /// Total pages to print.
        /// </summary>
        public readonly int TotalPages;
        
        /// <summary>
        /// Current printed copy.
        /// </summary>
        public readonly int CurrentCopy;

        /// <summary>
        /// Total copies to print.
        /// </summary>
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
