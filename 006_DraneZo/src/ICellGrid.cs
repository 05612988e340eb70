/*
 * Text formatter that works over indexed characters and lookup keys. Most lookups come in two
 * forms, with and without a visual flag.
 */
#pragma warning disable 1591

internal interface ICellGrid : ITextFormatter
{
    StrokeShape GetShape();

    void Reset();

    string Format(string text, bool trim, bool normalize);

    void Load(IElementNode element, bool append);

    char GetChar(int index, bool visual);

    /// <summary>
    /// The span is passed by ref, so the implementation can read and overwrite the caller's
    /// CharSpan variable.
    /// </summary>
    void GetSpan(int index, bool visual, ref CharSpan span);

    LookupKey[] GetKeys(IElementNode element);

    LookupKey[] GetKeys(IElementNode element, bool visual);

    LookupKey GetKey(int index);

    LookupKey GetKey(int index, bool visual);
}
