/// <summary>
/// Gives a page's fonts, images, patterns and a count.
/// </summary>
internal interface IPageResources
{
	npt GetFonts();
	wai GetImages();
	int GetCount();
	ndk GetPatterns();
}
