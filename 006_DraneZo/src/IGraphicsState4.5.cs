/// <summary>
/// Raster image state whose dimensions, bit depth, resolution, color type, compression, palette,
/// origin and gamma can be set, and whose planes and transform can be read. Pixel data goes in
/// through two Write overloads, and the one that takes an encoding returns an int. The data comes
/// back whole through ToArray or GetBytes, optionally compressed and with a header. A position can
/// be set or sought, rows are measured by GetRowSize, and single pixels are read by index.
/// </summary>
internal interface IGraphicsState4
{
	IAnimatedElement GetAnimation();

	int GetWidth();

	void SetWidth(int width);

	int GetHeight();

	void SetHeight(int height);

	int GetStride();

	int GetBitsPerPixel();

	void SetBitsPerPixel(int bitsPerPixel);

	float GetDpiX();

	void SetDpiX(float dpi);

	float GetDpiY();

	void SetDpiY(float dpi);

	int GetColorType();

	void SetColorType(int colorType);

	int GetCompression();

	void SetCompression(int compression);

	int GetPlanes();

	int GetPaletteSize();

	void SetPaletteSize(int size);

	int GetImportantColors();

	byte[] GetPalette();

	void SetPalette(byte[] palette);

	System.Drawing.PointF GetOrigin();

	void SetOrigin(System.Drawing.PointF origin);

	rqj GetTransform();

	float GetGamma();

	void SetGamma(float gamma);

	void ApplyFilter(qbd filter);

	dnd GetDecoder();

	int GetRowSize(int row);

	void Write(byte[] data, int offset, bool flush);

	int Write(byte[] data, int offset, int count, ImageEncoding encoding, bool flush);

	int GetLength();

	int GetOffset();

	int GetPosition();

	void SetPosition(int position);

	void Seek(int position);

	byte[] ToArray();

	byte[] GetBytes(bool compressed);

	byte[] GetBytes(bool compressed, bool withHeader);

	int GetVersion();

	void SetTag(object tag);

	int GetPixel(int index);
}
