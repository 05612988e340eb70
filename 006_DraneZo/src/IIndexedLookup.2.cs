/// <summary>
/// Declares one lookup that maps an int index to a JoiningType.
/// </summary>
internal interface IIndexedLookup
{
    JoiningType Lookup(int index);
}
