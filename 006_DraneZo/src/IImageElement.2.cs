using DraneZo;

/// <summary>
/// Image element whose content is returned as an DraneZo XImage.
/// </summary>
internal interface IImageElement : IPdfElement, IOperatorInfo, vkv, ala, IGroupNode
{
	XImage GetImage();
}
