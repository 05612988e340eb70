/// <summary>
/// Exposes two text contexts, one as first and one as second.
/// </summary>
internal interface IPairAccessor
{
    ITextContext GetFirst();
    ITextContext GetSecond();
}
