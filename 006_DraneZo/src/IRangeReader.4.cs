/// <summary>
/// Tries to read from a page context, reports success as a bool, and may update the integer passed
/// by reference.
/// </summary>
internal interface IRangeReader
{
    bool TryRead(PageContext source, ref int num);
}
