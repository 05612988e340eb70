/// <summary>
/// Looks up an entry by name and returns a LookupResult.
/// </summary>
internal interface IObjectLookup
{
    LookupResult Find(string name);
}
