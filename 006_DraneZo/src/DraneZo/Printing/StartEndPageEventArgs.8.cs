using System;

namespace DraneZo.Printing
{
    /// <summary>
    /// Provides data for the EndPage event.
    /// </summary>
    public sealed class StartEndPageEventArgs : EventArgs
    {
        /// <summary>
        /// Gets the page number of the document being printed.
        /// </summary>
        public readonly int CurrentPage;

        /// <summary>
        /// Gets the total page count of the document being printed.
        /// </summary>
        public readonly int TotalPages;

        /// <summary>
        /// Gets a current printed copy number.
        /// </summary>
        public readonly int CurrentCopy;

        /// <summary>
        /// Gets a total copy count of the document being printed.
        /// </summary>
        public readonly int TotalCopies;

        /// <summary>
        /// Values are stored as given with no range check; the readonly fields keep them fixed for
        /// the event's lifetime.
        /// </summary>
        public StartEndPageEventArgs(int currentPage, int totalPages, int currentCopy, int totalCopies)
        {
            this.CurrentPage = currentPage;
            this.TotalPages = totalPages;
            this.CurrentCopy = currentCopy;
            this.TotalCopies = totalCopies;
        }
    }
}
