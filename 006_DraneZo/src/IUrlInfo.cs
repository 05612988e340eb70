/// <summary>
/// Contract that exposes the scheme, host, path and query attributes of a URL.
/// </summary>
internal interface IUrlInfo
{
	string GetScheme();

	string GetHost();

	string GetPath();

	IAttributeCollection GetQuery();
}
