/// <summary>
/// Returns the JoiningType stored at a given integer index.
/// </summary>
internal interface IIndexAccessor
{
    JoiningType GetItem(int index);
}
