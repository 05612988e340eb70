namespace DraneZo.Printing;

/// <summary>
/// Contains information about the current page being printed in a document containing more than one page.
/// </summary>
public sealed class StartEndPageEventArgs : System.EventArgs
{
    /// <summary>
    /// Gets the current page number to be printed.
    /// </summary> 
    public readonly int CurrentPage;
    
    /// <summary>
    /// Gets the total number of pages to be printed.
    /// </summary>  
    public readonly int TotalPages;

    /// <summary>
    /// Gets the current copy number to be printed.
    /// </summary>  
    public readonly int CurrentCopy;

    /// <summary>
    /// Gets the total number of copies to be printed.
    /// </summary>  
    public readonly int TotalCopies;

    /// <summary>
    /// Values are stored as passed, with no range check. The fields are readonly, so every handler
    /// given this instance sees the same numbers.
    /// </summary>
    public StartEndPageEventArgs(
        int currentPage, 
        int totalPages, 
        int currentCopy,
        int totalCopies
        )
    {
        CurrentPage = currentPage;
        TotalPages = totalPages;
        CurrentCopy = currentCopy;
        TotalCopies = totalCopies;
    }
}
