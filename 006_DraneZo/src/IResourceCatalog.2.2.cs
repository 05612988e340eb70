/// <summary>
/// Lists catalogued resources as a jxh array for fonts and a gyh array for images.
/// </summary>
internal interface IResourceCatalog
{
	jxh[] GetFonts();

	gyh[] GetImages();
}
