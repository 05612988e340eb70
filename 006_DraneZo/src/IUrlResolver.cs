/// <summary>
/// Resolves a URL string to an ext value.
/// </summary>
internal interface IUrlResolver
{
    ext ResolveUrl(string p0);
}
