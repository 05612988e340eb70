/// <summary>
/// Read-only processing statistics: source and final sizes, processing time and the count of
/// watermarks applied.
/// </summary>
internal interface IProcessingStatistics
{
    long SourceDocumentSize { get; }
    System.TimeSpan ProcessingTime { get; }
    long FinalDocumentSize { get; }
    int NumberWatermarksApplied { get; }
}
