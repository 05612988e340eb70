/// <summary>
/// Splits a URI into scheme, path and authority parts, each with its own getter.
/// </summary>
internal interface IUriParts
{
    string GetScheme();
    string GetPath();
    UriAuthority GetAuthority();
}
