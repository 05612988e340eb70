/// <summary>
/// Looks up a vgy result by string name.
/// </summary>
internal interface INameLookup
{
    vgy Lookup(string name);
}
