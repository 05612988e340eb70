using System;

namespace DraneZo.Printing
{
    /// <summary>
    /// Event arguments for page start and end events during printing
    /// </summary>
    public sealed class StartEndPageEventArgs : EventArgs
    {
        /// <summary>
        /// Current page number
        /// </summary>
        public readonly int CurrentPage;
        
        /// <summary>
        /// Total number of pages
        /// </summary>
        public readonly int TotalPages;
        
        /// <summary>
        /// Current copy number
        /// </summary>
        public readonly int CurrentCopy;
        
        /// <summary>
        /// Total number of copies
        /// </summary>
        public readonly int TotalCopies;

        /// <summary>
        /// Initializes a new instance of StartEndPageEventArgs
        /// </summary>
        public StartEndPageEventArgs(int currentPage, int totalPages, int currentCopy, int totalCopies)
        {
            // Values are stored without range checks. The raising code decides whether numbering
            // starts at zero or one. The fields are readonly, so handlers cannot alter them.
            CurrentPage = currentPage;
            TotalPages = totalPages;
            CurrentCopy = currentCopy;
            TotalCopies = totalCopies;
        }
    }
}
