/// <summary>
/// Answers whether an integer index is valid for the implementer.
/// </summary>
internal interface IIndexValidator
{
    bool IsValidIndex(int index);
}
