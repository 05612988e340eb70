using System;

namespace DraneZo.Printing;

/// <summary>
/// Provides data for page start and end events.
/// </summary>
public sealed class StartEndPageEventArgs : EventArgs
{
	/// <summary>
	///  Current page index (zero-based).
	/// </summary>
	public readonly int CurrentPage;

	/// <summary>
	/// Total page count.
	/// </summary>
    public readonly int TotalPages;

	/// <summary>
	/// Current copy number.
	/// </summary>
    public readonly int CurrentCopy;

	/// <summary>
	/// Total number of copies.
	/// </summary>
    public readonly int TotalCopies;

	/// <summary>
	/// Initializes a new instance of the <see cref="StartEndPageEventArgs"/> class.
	/// </summary>
	/// <param name="currentPage">Current page index (zero-based).</param>
	/// <param name="totalPages">Total page count.</param>
	/// <param name="currentCopy">Current copy number.</param>
	/// <param name="totalCopies">Total number of copies.</param>
    public StartEndPageEventArgs(int currentPage, int totalPages, int currentCopy, int totalCopies)
	{
		// Stored as given with no range check; for the third of five pages CurrentPage is 2 and
		// TotalPages 5. Readonly fields keep values fixed across all handlers.
		CurrentPage = currentPage;
		TotalPages = totalPages;
        CurrentCopy = currentCopy;
        TotalCopies = totalCopies;
	}
}
