/// <summary>
/// Reads a text layout from a typeface source, optionally at an index, and has a settable
/// style-sheet filter.
/// </summary>
internal interface ISourceReader
{
    void SetFilter(IStyleSheetContainer filter);

    ITextLayout Read(TypefaceSource source);

    ITextLayout Read(TypefaceSource source, int index);
}
