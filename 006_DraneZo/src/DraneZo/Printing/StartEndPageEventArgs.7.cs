using System;

namespace DraneZo.Printing
{
    /// <summary>
    /// To be used in StartPageEvent and EndPageEvent of <see cref="PagePrinter"/>.
    /// </summary>
    public sealed class StartEndPageEventArgs : EventArgs
    {
        /// <summary>
        /// Current page.
        /// </summary>
        public readonly int CurrentPage;
        /// <summary>
        /// Total pages.
        /// </summary>
        public readonly int TotalPages;
        /// <summary>
        /// Current copy.
        /// </summary>
        public readonly int CurrentCopy;
        /// <summary>
        /// Total copies.
        /// </summary>
        public readonly int TotalCopies;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="currentPage"><see cref="CurrentPage"/></param>
        /// <param name="totalPages"><see cref="TotalPages"/></param>
        /// <param name="currentCopy"><see cref="CurrentCopy"/></param>
        /// <param name="totalCopies"><see cref="TotalCopies"/></param>
        public StartEndPageEventArgs(int currentPage, int totalPages, int currentCopy, int totalCopies)
        {
            // Values are stored as given, with no range check. The fields are readonly, so event
            // handlers cannot change them.
            CurrentPage = currentPage;
            TotalPages = totalPages;
            CurrentCopy = currentCopy;
            TotalCopies = totalCopies;
        }
    }
}
