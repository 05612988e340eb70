using System.Collections.Generic;
using GalnoRas.Watermark.Contents.Spreadsheet;
using GalnoRas.Watermark.Search;
using GalnoRas.Watermark.Search.Objects;
using GalnoRas.Watermark.Search.SearchCriteria;
using GalnoRas.Watermark.Search.Watermarks;

/// <summary>
/// Searches for possible watermarks in images attached to a spreadsheet worksheet.
/// </summary>
internal sealed partial class SpreadsheetAttachmentSearch : SearchProvider<SpreadsheetWorksheet>
{
    #region SearchProvider<T> methods
    /// <summary>
    /// Searches the attachments of the given worksheet.
    /// </summary>
    /// <param name="spreadsheetWorksheet">The spreadsheet worksheet.</param>
    /// <param name="criteria">The search criteria.</param>
    /// <param name="searchableObjects">The objects to search in.</param>
    /// <returns>
    /// Collection of possible watermarks found in the attachments.
    /// </returns>
    internal override IEnumerable<PossibleWatermark> FindWatermarks(SpreadsheetWorksheet spreadsheetWorksheet, SearchCriteria criteria, SearchableObjects searchableObjects)
    {
        // visit attached images if flag is on
        if ((searchableObjects.SpreadsheetSearchableObjects & SpreadsheetSearchableObjects.AttachedImages) != 0)
        {
            foreach (SpreadsheetAttachment attachment in spreadsheetWorksheet.Attachments)
            {
                // Non-image attachments are dropped before the criteria are consulted, so the
                // criteria never see them.
                if (AttachmentInspector.GetAttachmentInfo(attachment).IsImage())
                {
                    // Each image attachment gives one candidate. A worksheet with no attachments
                    // yields nothing.
                    SpreadsheetAttachedImagePossibleWatermark watermark = new SpreadsheetAttachedImagePossibleWatermark(spreadsheetWorksheet, attachment);
                    if (criteria.IsMatch(watermark))
                    {
                        yield return watermark;
                    }
                }
            }
        }
    }
    #endregion
}
