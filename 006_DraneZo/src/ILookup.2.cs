/// <summary>
/// Resolves a string key to an lhz value.
/// </summary>
internal interface ILookup
{
    lhz Lookup(string key);
}
