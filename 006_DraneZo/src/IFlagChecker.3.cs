/// <summary>
/// Answers whether a flag is set for the given page number.
/// </summary>
internal interface IFlagChecker
{
    bool IsSet(int pageNumber);
}
