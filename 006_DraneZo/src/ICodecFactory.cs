/// <summary>
/// Builds an ImageBitmap from a DecodeSource.
/// </summary>
internal interface ICodecFactory
{
	ImageBitmap CreateImageBitmap(DecodeSource source);
}
