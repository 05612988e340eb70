/*
 * Declares a node of a document layout tree with a parent link, root test, position, width,
 * height, depth, text range, integer-keyed entries and per-index metrics.
 */
using System.Collections.Generic;

internal interface IDocumentInfo
{
    IDocumentInfo GetParent();
    string GetText();
    int GetIndex();
    bool IsVisible();
    IDocumentProperties2 GetSettings();
    double GetWidth();
    bool IsRoot();
    /// <summary>
    /// Entries come back as a mutable Dictionary keyed by int, not a read-only view.
    /// </summary>
    Dictionary<int, EntryInfo> GetEntries();
    double GetX();
    double GetY();
    IMatrix GetStart();
    IMatrix GetEnd();
    TextRange GetRange();
    double GetHeight();
    double GetDepth();
    LayoutInfo GetLayout();
    IMetricsSource GetMetrics(int index);
}
