namespace DraneZo.Printing
{
    using System;

    /// <summary>
    /// Provides data for the StartPage and EndPage events.
    /// Contains variables, which describe PDF document rasterization status.
    /// Events occurring at the rasterization beginning and end of the each <see cref="System.Drawing.Printing.PrintDocument"/> page.
    /// </summary>
    public sealed class StartEndPageEventArgs : EventArgs
    {
        /// <summary>
        /// Current rasterized page.
        /// </summary>
        public readonly int CurrentPage;
        /// <summary>
        /// Total number of pages in <see cref="System.Drawing.Printing.PrintDocument"/>.
        /// </summary>
        public readonly int TotalPages;
        /// <summary>
        /// Current rasterized copy.
        /// </summary>
        public readonly int CurrentCopy;
        /// <summary>
        /// Total number of copies in <see cref="System.Drawing.Printing.PrintDocument"/>.
        /// </summary>
        public readonly int TotalCopies;


        /// <summary>
        /// Values are stored as given with no range checks, so the caller decides where page and
        /// copy numbering starts. The fields are readonly, so handlers cannot change the reported
        /// progress.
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
