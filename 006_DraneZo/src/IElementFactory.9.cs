/// <summary>
/// Creates htq elements from an hgn name, optionally with options or namespace.
/// </summary>
internal interface IElementFactory
{
	htq CreateElement(hgn name);

	htq CreateElement(hgn name, aaex options);

	htq CreateElementNs(ymk document, string namespaceUri, hgn name, aaex options);
}
