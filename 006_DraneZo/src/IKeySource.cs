/// <summary>
/// Returns key bytes for a given source.
/// </summary>
internal interface IKeySource
{
    byte[] GetKey(gw source);
}
