/// <summary>
/// Tries to resolve a key within an olq scope into a dfu, returning a bool.
/// </summary>
internal interface ITryLookup
{
    bool TryResolve(olq scope, object key, out dfu result);
}
