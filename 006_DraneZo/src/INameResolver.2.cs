/// <summary>
/// Builds an IRequest from a URI already split into scheme, host, path, query and fragment.
/// </summary>
internal interface INameResolver
{
    IRequest ResolveName(string scheme, string host, string path, string query, string fragment);
}
