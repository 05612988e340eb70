/// <summary>
/// Maps an integer to a JoiningType.
/// </summary>
internal interface IItemLookup
{
    JoiningType GetItem(int p0);
}
