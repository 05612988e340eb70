/// <summary>
/// Tries to match an item id against an xfj source and, on success, gives back an object reference.
/// </summary>
interface IValueMatcher
{
    bool TryMatch(xfj source, object itemId, out ObjectReference result);
}
