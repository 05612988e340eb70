using System;
using System.IO;
using System.Runtime.InteropServices;

internal sealed partial class MetafileExporter
{
	[System.Runtime.InteropServices.DllImport("gdiplus.dll", EntryPoint="GdipEmfToWmfBits")]
	private static extern uint EmfToWmfBits(nint emfHandle, uint bufferSize, byte[] buffer, int mapMode, MetafileExporter.WmfConversionMode flags);

	[System.Runtime.InteropServices.DllImport("gdi32.dll", EntryPoint="SetMetaFileBitsEx")]
	private static extern nint SetMetaFileBitsEx(uint size, byte[] data);

	[System.Runtime.InteropServices.DllImport("gdi32.dll", EntryPoint="CopyMetaFile")]
	private static extern nint CopyMetaFile(nint source, string fileName);

	[System.Runtime.InteropServices.DllImport("gdi32.dll", EntryPoint="DeleteMetaFile")]
	private static extern bool DeleteMetaFile(nint handle);

	[System.Runtime.InteropServices.DllImport("gdi32.dll", EntryPoint="DeleteEnhMetaFile")]
	private static extern bool DeleteEnhMetaFile(nint handle);
	
	/// <summary>
	/// The Win32 MM_ANISOTROPIC mode, which lets the WMF scale each axis independently.
	/// </summary>
	private static int AnisotropicMapMode = 8;
	
	/// <summary>
	/// Renders the canvas into an in-memory EMF, then writes it as is, or converts it to WMF and
	/// writes it to the path.
	/// </summary>
	public void SaveToFile(Canvas canvas, string path, OutputFormat format)
	{
		if (File.Exists(path))
		{
			File.Delete(path);
		}
		
		RenderSettings2 renderer = new RenderSettings2(null);
		// The bitmap only supplies a reference device context and the frame size for the metafile.
		System.Drawing.Bitmap value = new System.Drawing.Bitmap(canvas.GetWidth(), canvas.GetHeight(), System.Drawing.Imaging.PixelFormat.Format32bppArgb);
		System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(value);
		nint hdc = graphics.GetHdc();
		MemoryStream memoryStream = new MemoryStream();
		System.Drawing.Imaging.Metafile metafile = null;
		System.Drawing.Graphics graphics2 = null;
		bool hdcReleased = false;
		try
		{
			metafile = new System.Drawing.Imaging.Metafile(memoryStream, hdc, new System.Drawing.Rectangle(0, 0, value.Width, value.Height), System.Drawing.Imaging.MetafileFrameUnit.Pixel, System.Drawing.Imaging.EmfType.EmfOnly);
			graphics2 = System.Drawing.Graphics.FromImage(metafile);
			renderer.Render(canvas, graphics2, null);
			// Disposing the recording Graphics completes the metafile; it must happen before the
			// handle is taken or the bytes are copied.
			graphics2.Dispose();
			graphics.ReleaseHdc(hdc);
			hdcReleased = true;
			if (format == OutputFormat.Wmf)
			{
				// After this call the Metafile no longer owns the handle, so it must be released
				// with DeleteEnhMetaFile.
				nint henhmetafile = metafile.GetHenhmetafile();
				int mapMode = AnisotropicMapMode;
				MetafileExporter.WmfConversionMode flags = MetafileExporter.WmfConversionMode.EmbedEmf;
				// A first call with a null buffer returns the required size; the second call fills
				// the buffer.
				uint num = EmfToWmfBits(henhmetafile, 0u, null, mapMode, flags);
				byte[] array = new byte[num];
				EmfToWmfBits(henhmetafile, num, array, mapMode, flags);
				nint wmfHandle = SetMetaFileBitsEx(num, array);
				nint copyHandle = CopyMetaFile(wmfHandle, path);
				// Both handles are freed before the failure check, so neither leaks when the
				// exception is thrown.
				DeleteMetaFile(wmfHandle);
				DeleteEnhMetaFile(henhmetafile);
				if (copyHandle == System.IntPtr.Zero)
				{
					// Disposed here because the cleanup after the finally block is skipped on a
					// throw.
					graphics.Dispose();
					value.Dispose();
					throw new RenderException();
				}
				DeleteMetaFile(copyHandle);
			}
			else
			{
				FileStream fileStream = new FileStream(path, System.IO.FileMode.Create, FileAccess.Write);
				memoryStream.WriteTo(fileStream);
				fileStream.Close();
			}
		}
		finally
		{
			if (graphics2 != null)
				graphics2.Dispose();
			if (!hdcReleased)
				graphics.ReleaseHdc(hdc);
			if (metafile != null)
				metafile.Dispose();
			memoryStream.Dispose();
		}
		graphics.Dispose();
		value.Dispose();
	}
	
	public void SaveToStream(Canvas canvas, Stream stream, OutputFormat format)
	{
		RenderSettings2 renderer = new RenderSettings2(null);
		System.Drawing.Bitmap value = new System.Drawing.Bitmap(canvas.GetWidth(), canvas.GetHeight(), System.Drawing.Imaging.PixelFormat.Format32bppArgb);
		System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(value);
		nint hdc = graphics.GetHdc();
		MemoryStream memoryStream = new MemoryStream();
		System.Drawing.Imaging.Metafile metafile = null;
		System.Drawing.Graphics graphics2 = null;
		bool hdcReleased = false;
		try
		{
			metafile = new System.Drawing.Imaging.Metafile(memoryStream, hdc, new System.Drawing.Rectangle(0, 0, value.Width, value.Height), System.Drawing.Imaging.MetafileFrameUnit.Pixel, System.Drawing.Imaging.EmfType.EmfOnly);
			graphics2 = System.Drawing.Graphics.FromImage(metafile);
			renderer.Render(canvas, graphics2, null);
			graphics2.Dispose();
			graphics.ReleaseHdc(hdc);
			hdcReleased = true;
			if (format == OutputFormat.Wmf)
			{
				nint henhmetafile = metafile.GetHenhmetafile();
				int mapMode = AnisotropicMapMode;
				MetafileExporter.WmfConversionMode flags = MetafileExporter.WmfConversionMode.EmbedEmf;
				uint num = EmfToWmfBits(henhmetafile, 0u, null, mapMode, flags);
				byte[] array = new byte[num];
				EmfToWmfBits(henhmetafile, num, array, mapMode, flags);
				nint wmfHandle = SetMetaFileBitsEx(num, array);
				// CopyMetaFile only writes to a file name, so the WMF goes through a temp file
				// before reaching the stream.
				string tempFileName = Path.GetTempFileName();
				try
				{
					nint copyHandle = CopyMetaFile(wmfHandle, tempFileName);
					DeleteMetaFile(wmfHandle);
					DeleteEnhMetaFile(henhmetafile);
					if (copyHandle == System.IntPtr.Zero)
					{
						graphics.Dispose();
						value.Dispose();
						throw new RenderException();
					}
					DeleteMetaFile(copyHandle);
					FileStream fileStream = File.OpenRead(tempFileName);
					byte[] array2;
					try
					{
						array2 = new byte[fileStream.Length];
						fileStream.Read(array2, 0, array2.Length);
					}
					finally
					{
						fileStream.Dispose();
					}
					stream.Write(array2, 0, array2.Length);
				}
				finally
				{
					File.Delete(tempFileName);
				}
			}
			else
			{
				// EMF output is the recorded bytes unchanged.
				stream.Write(memoryStream.ToArray(), 0, (int)memoryStream.Length);
			}
		}
		finally
		{
			if (graphics2 != null)
				graphics2.Dispose();
			if (!hdcReleased)
				graphics.ReleaseHdc(hdc);
			if (metafile != null)
				metafile.Dispose();
			((System.IDisposable)memoryStream).Dispose();
		}
		graphics.Dispose();
		value.Dispose();
	}
}
