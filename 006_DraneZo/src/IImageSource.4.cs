/*
 * COM-visible image source exposing file name, MIME type, alt text, a stream, aspect ratio, and
 * scaling of width from height and height from width.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[ComInterfaceKind(VersionLevel.Level1 | VersionLevel.Level2)]
internal interface IImageSource
{
	string GetFileName();

	string GetMimeType();

	string GetAltText();

	System.IO.Stream OpenStream();

	float GetAspectRatio();

	PaperSize GetColorModel();

	float ScaleWidth(float height);

	float ScaleHeight(float width);
}
