using System;

namespace DraneZo.Printing
{
  /// <summary>
  /// Provides information about beginning and ending of printing for each page.
  /// </summary>
  public sealed class StartEndPageEventArgs : EventArgs
  {
    /// <summary>Current number of page being printed.</summary>
    public readonly int CurrentPage;
    /// <summary>Total numbers of pages to print.</summary>
    public readonly int TotalPages;
    /// <summary>Current number of copy being printed.</summary>
    public readonly int CurrentCopy;
    /// <summary>Total number of copies to print.</summary>
    public readonly int TotalCopies;

    /// <summary>Creates a new instance.</summary>
    /// <param name="currentPage">Current number of page being printed.</param>
    /// <param name="totalPages">Total numbers of pages to print.</param>
    /// <param name="currentCopy">Current number of copy being printed.</param>
    /// <param name="totalCopies">Total number of copies to print.</param>
    public StartEndPageEventArgs(
      int currentPage,
      int totalPages,
      int currentCopy,
      int totalCopies)
    {
      // The counts are stored as given, with no range check. The fields are readonly, so every
      // handler sees the values fixed at construction.
      this.CurrentPage = currentPage;
      this.TotalPages = totalPages;
      this.CurrentCopy = currentCopy;
      this.TotalCopies = totalCopies;
    }
  }
}
