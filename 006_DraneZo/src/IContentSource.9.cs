/*
 * Describes one content item by name, enabled flag, style and raw bytes.
 */
#pragma warning disable CS1591
internal interface IContentSource
{
	string GetName();

	bool IsEnabled();

	ContentStyle GetStyle();

	byte[] GetData();
}
#pragma warning restore CS1591
