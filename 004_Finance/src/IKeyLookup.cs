/// <summary>
/// Maps a string key to an int through its single Lookup method.
/// </summary>
internal interface IKeyLookup
{
    int Lookup(string key);
}
