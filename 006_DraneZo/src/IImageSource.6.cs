/*
 * Document content that can also hand back its contents as an XImage.
 */
using DraneZo;

internal interface IImageSource : IDocumentContent, sqw, woz, qmi, vky
{
	XImage GetImage();
}
