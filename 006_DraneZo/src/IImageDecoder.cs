/// <summary>
/// Decodes an ImageSource2 into a DecodedImage.
/// </summary>
internal interface IImageDecoder
{
	DecodedImage Decode(ImageSource2 source);
}
