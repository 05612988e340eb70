using DraneZo.LogicalStructure;

/// <summary>
/// Plain mutable fields: nothing here keeps Offset plus Length within any bound.
/// </summary>
internal sealed class IndexRange {
    internal int Index;

    internal int Offset;

    internal int Length;
}
