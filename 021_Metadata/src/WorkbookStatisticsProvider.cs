using GalnoRas.Metadata.Formats.Document;
using Aspose.Cells;

/// <summary>
/// Microsoft Excel <br />
/// Available Metadata: <br />
/// <br />
/// Document statistics
/// </summary>
internal sealed class WorkbookStatisticsProvider : DocumentAnalyzer
{
    private readonly WorkbookLoader workbookLoader;

    /// <summary>
    /// C'tor
    /// </summary>
    /// <param name="workbookLoader">Workbook loader</param>
    public WorkbookStatisticsProvider(WorkbookLoader workbookLoader)
    {
        this.workbookLoader = workbookLoader;
    }

    /// <summary>
    /// Document statistics
    /// </summary>
    protected override DocumentStatistics ComputeStatistics()
    {
        // Word and character counts are read from the workbook's built-in document properties, not
        // counted from cell contents.
        var words = this.workbookLoader.GetDocument().BuiltInDocumentProperties.Words;
        var countsheets = this.workbookLoader.GetDocument().Worksheets.Count;
        var charcount = this.workbookLoader.GetDocument().BuiltInDocumentProperties.Characters;
        var statistics = new DocumentStatistics();
        statistics.SetWordCount(words);
        // The page count is the number of sheets in the worksheet collection, hidden ones
        // included.
        statistics.SetPageCount(countsheets);
        statistics.SetCharacterCount(charcount);
        return statistics;
    }
}
