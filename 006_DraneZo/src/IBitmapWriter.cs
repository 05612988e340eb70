/// <summary>
/// Contract over a System.Drawing bitmap, its pixel format, its bitmap data and a settable long
/// offset.
/// </summary>
internal interface IBitmapWriter
{
	int Width();

	int Height();

	System.Drawing.Bitmap Bitmap();

	void Bitmap(System.Drawing.Bitmap value);

	System.Drawing.Imaging.PixelFormat PixelFormat();

	System.Drawing.Imaging.BitmapData BitmapData();

	long Offset();

	void Offset(long value);

	void Flush();

	void Split(byte[] source, byte[] first, byte[] second);

	/// <summary>
	/// Split variant that takes a length and returns both arrays through out.
	/// </summary>
	void Split(int length, out byte[] first, out byte[] second);

	void Write(byte[] data);

	void Dispose();
}
