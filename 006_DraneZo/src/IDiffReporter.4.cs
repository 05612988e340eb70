/// <summary>
/// Receives a list of DiffOperation items produced by a document comparison.
/// </summary>
internal interface IDiffReporter {
    void ReportDiffs(System.Collections.Generic.List<DraneZo.Comparison.DiffOperation> operations);
}
