using System;

namespace DraneZo.AI;

/// <summary>
/// Represents details of OCR (Optical Character Recognition) extraction results.
/// </summary>
public class OcrDetail : IComparable<OcrDetail>
{
    /// <summary>
    /// Gets or sets the page number from which the text was extracted.
    /// </summary>
    public int PageNumber { get; set; }

    /// <summary>
    /// Gets or sets the success status of the extraction.
    /// </summary>
    public bool Success { get; set; }

    /// <summary>
    /// Gets or sets the detailed extraction result.
    /// </summary>
    public string ExtractedText { get; set; }
    
    /// <summary>
    /// Gets or sets the error message in case extraction fails.
    /// </summary>
    public string ErrorMessage { get; set; }

    /// <summary>
    /// Gets or sets the token usage of the extraction.
    /// </summary>
    public Usage Usage { get; set; }
    
    /// <summary>
    /// Compares the current instance with another <see cref="OcrDetail"/> object
    /// based on their <see cref="PageNumber"/> property.
    /// </summary>
    /// <param name="other">The other OcrDetail instance to compare against.</param>
    /// <returns>
    /// A value less than zero if this instance precedes the specified object in sort order,
    /// zero if they are equal, or greater than zero if this instance follows it.
    /// </returns>
    public int CompareTo(OcrDetail other)
    {
        // This instance follows null, so null entries sort before every detail.
        if (other == null) return 1; // Null is considered "less" than any OcrDetail
        // Ordering uses PageNumber alone, so failed pages sort by page like successful ones. Equal
        // page numbers compare as zero, and List.Sort may reorder such duplicates.
        return PageNumber.CompareTo(other.PageNumber);
    }
}
