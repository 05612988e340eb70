/*
 * Disposable image source exposing a scale factor, integer width and height, load state, bitmap
 * and image source.
 */
#pragma warning disable 1591
internal interface IImageProvider : System.IDisposable
{
	double GetScale();
	void SetScale(double scale);
	int GetWidth();
	int GetHeight();
	bool IsLoaded();
	System.Drawing.Bitmap GetBitmap();
	IMathKernel GetImageSource();
}
