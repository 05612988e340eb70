/// <summary>
/// Loads an ImageSource2 into a LoadedImage.
/// </summary>
internal interface IImageLoader
{
	LoadedImage Load(ImageSource2 source);
}
