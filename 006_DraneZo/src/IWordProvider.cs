/// <summary>
/// Looks up a wdx result for a jgd key.
/// </summary>
internal interface IWordProvider
{
    wdx Get(jgd key);
}
