/*
 * Orders ContentSource items by comparing the strings their qlh() returns, ignoring case unless
 * the comparer was built with caseSensitive true.
 */
using System.Collections.Generic;
using System.Diagnostics;

using Aspose.Diagram;

internal sealed class CaseAwareComparer : IComparer<ContentSource>
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool caseSensitive;

    internal CaseAwareComparer(bool caseSensitive)
    {
        this.caseSensitive = caseSensitive;
    }

    int IComparer<ContentSource>.Compare(ContentSource x, ContentSource y)
    {
        return string.Compare(x.qlh(), y.qlh(), !caseSensitive);
    }
}
