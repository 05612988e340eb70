/// <summary>
/// Value-type URL pieces held as strings: scheme, host, port, path and query.
/// </summary>
internal struct UrlParts
{
	public string Scheme;

	public string Host;

	public string Port;

	public string Path;

	public string Query;
}
