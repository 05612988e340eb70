using System;

namespace DraneZo.Printing
{
    /// <summary>
    /// Provides data for the <see cref="PrintDocument.StartPage"/> and <see cref="PrintDocument.EndPage"/> events.
    /// </summary>
    public sealed class StartEndPageEventArgs : EventArgs
    {
        /// <summary>
        /// Gets the current page number.
        /// </summary>
        public readonly int CurrentPage;
        
        /// <summary>
        /// Gets the total number of pages.
        /// </summary>
        public readonly int TotalPages;
        
        /// <summary>
        /// Gets the current copy number.
        /// </summary>
        public readonly int CurrentCopy;
        
        /// <summary>
        /// Gets the total number of copies.
        /// </summary>
        public readonly int TotalCopies;
        
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="currentPage">The current page number.</param>
        /// <param name="totalPages">The total amount of pages.</param>
        /// <param name="currentCopy">The current copy number.</param>
        /// <param name="totalCopies">The total number of copies.</param>
        public StartEndPageEventArgs(int currentPage, int totalPages, int currentCopy, int totalCopies)
        {
            // Values are stored exactly as passed. Nothing checks that CurrentPage lies within
            // TotalPages or that CurrentCopy lies within TotalCopies. The fields are readonly, so
            // every handler sees the same values.
            CurrentPage = currentPage;
            TotalPages = totalPages;
            CurrentCopy = currentCopy;
            TotalCopies = totalCopies;
        }
    }
}
