/// <summary>
/// Exposes integer width and height plus vendor and version strings.
/// </summary>
internal interface IViewportInfo
{
	int GetWidth();
	int GetHeight();
	string GetVendor();
	string GetVersion();
}
