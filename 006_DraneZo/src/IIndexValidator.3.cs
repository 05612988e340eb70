/// <summary>
/// Answers whether a given integer index is allowed.
/// </summary>
internal interface IIndexValidator
{
    bool IsAllowed(int index);
}
