/// <summary>
/// Provides the available family names and a metrics writer.
/// </summary>
internal interface IFontResources
{
	string[] GetFamilyNames();

	IContentWriter GetMetrics();
}
