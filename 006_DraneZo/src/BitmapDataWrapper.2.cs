/// <summary>
/// Wraps a System.Drawing.Imaging.BitmapData and exposes its width, height, stride, pixel format
/// and first scan-line pointer as get/set pairs. Each setter writes straight into the wrapped
/// object, so other holders of the same BitmapData see the change. Pixel formats are converted to
/// and from PixelFormat2 through PixelFormatExtensions.
/// </summary>
internal sealed class BitmapDataWrapper
{
	private System.Drawing.Imaging.BitmapData bitmapData;

	internal BitmapDataWrapper(System.Drawing.Imaging.BitmapData data)
	{
		bitmapData = data;
	}

	internal System.Drawing.Imaging.BitmapData GetData()
	{
		return bitmapData;
	}

	public int GetWidth()
	{
		return bitmapData.Width;
	}

	public void SetWidth(int width)
	{
		bitmapData.Width = width;
	}

	public int GetHeight()
	{
		return bitmapData.Height;
	}

	public void SetHeight(int height)
	{
		bitmapData.Height = height;
	}

	public int GetStride()
	{
		return bitmapData.Stride;
	}

	public void SetStride(int stride)
	{
		bitmapData.Stride = stride;
	}

	public PixelFormat2 GetPixelFormat()
	{
		return PixelFormatExtensions.FromPixelFormat(bitmapData.PixelFormat);
	}

	public void SetPixelFormat(PixelFormat2 format)
	{
		bitmapData.PixelFormat = PixelFormatExtensions.ToPixelFormat(format);
	}

	public System.IntPtr GetScan0()
	{
		return bitmapData.Scan0;
	}

	public void SetScan0(System.IntPtr scan0)
	{
		bitmapData.Scan0 = scan0;
	}
}
