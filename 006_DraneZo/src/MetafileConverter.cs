/*
 * Renders a SizedItem through ElementRenderer4 into an in-memory EMF and outputs it either as
 * those EMF bytes or, after GDI+ conversion, as WMF. Both public methods share one pipeline: a
 * 32-bit ARGB bitmap sized to the item's rounded width and height supplies a reference device
 * context, a Metafile records into a MemoryStream against that context, and the renderer draws
 * into it. SaveAsMetafile writes the result to a named file, while WriteMetafile writes to a
 * caller's stream and stages WMF output in a temporary file, since CopyMetaFile produces the WMF
 * as a file.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;

internal sealed class MetafileConverter
{
	/// <summary>
	/// Bit flags for GdipEmfToWmfBits; the values are powers of two so they can be combined, and
	/// only EmbedEmf is passed here.
	/// </summary>
	private enum EmfToWmfBitsFlags
	{
		EmfToWmfBitsFlagsDefault = 0,
		EmfToWmfBitsFlagsEmbedEmf = 1,
		EmfToWmfBitsFlagsIncludePlaceable = 2,
		EmfToWmfBitsFlagsNoXORClip = 4
	}

	private static int SYMTEST_CODE_VERSION = 7;

	/// <summary>
	/// Passed as the mapping mode argument of every GdipEmfToWmfBits call in this class.
	/// </summary>
	private static int	META_WRITE_FILECODE = 8;

	/// <summary>
	/// Called twice per conversion: once with size 0 and a null buffer to get the required byte
	/// count, then with a buffer of that size to fill it.
	/// </summary>
	[DllImport("gdiplus.dll")]
	private static extern uint GdipEmfToWmfBits( IntPtr _hEmf, uint _uBufferSize, byte[] _pBuffer, int _iMappingMode, EmfToWmfBitsFlags _iFlags);

    /// <summary>
    /// Builds an in-memory WMF from raw bytes; the returned handle must be freed with
    /// DeleteMetaFile.
    /// </summary>
    [DllImport("gdi32.dll")]
    private static extern IntPtr SetMetaFileBitsEx(uint _uBufferSize, byte[] _lpData);

    /// <summary>
    /// Writes the metafile to the named file and returns a handle to the copy, or zero on failure.
    /// </summary>
    [DllImport("gdi32.dll")]
    private static extern IntPtr CopyMetaFile(IntPtr _hWMF, string _sFilename);

    [DllImport("gdi32.dll")]
    private static extern bool DeleteMetaFile(IntPtr _hWMF);

    [DllImport("gdi32.dll")]
    private static extern bool DeleteEnhMetaFile(IntPtr _hEmf);
	
	/// <summary>
	/// Replaces the file at _sFilename with the rendered item as EMF or WMF, depending on _type;
	/// throws MetafileException when the WMF copy to disk fails.
	/// </summary>
	public void SaveAsMetafile(SizedItem _svm, String _sFilename, MetafileType _type) 
	{	
		if( System.IO.File.Exists(_sFilename))
		{
			System.IO.File.Delete(_sFilename);
		}
		
		//Creating EMF file
		System.Drawing.Bitmap	dummyBitmap;
		System.Drawing.Graphics	dummyGraphics;
		System.Drawing.Graphics	metafileGraphics;
		System.IO.MemoryStream	byteStream;
		
		UInt32 iSize;
		
		byte[] result;
		IntPtr metatasf;

		ElementRenderer4 svmToGdiTranslator = new ElementRenderer4(null);
		// The bitmap only provides a reference device context; its size also sets the metafile
		// frame, e.g. a 100.4 by 50.6 item rounds to a 100 by 51 pixel frame if rounding is to
		// nearest.
		dummyBitmap = new System.Drawing.Bitmap(_svm.GetRoundedWidth(), _svm.GetRoundedHeight(), PixelFormat.Format32bppArgb);
		dummyGraphics = Graphics.FromImage(dummyBitmap);
		// While the HDC is held, dummyGraphics is locked for drawing; hdcReleased records whether
		// ReleaseHdc already ran so the finally block releases it exactly once.
		IntPtr setHandle = dummyGraphics.GetHdc();
		
		byteStream = new System.IO.MemoryStream();
		System.Drawing.Imaging.Metafile emfMetafile = null;
		metafileGraphics = null;
		bool hdcReleased = false;
		
		try
		{
			// Recording goes into byteStream in pixel units, EMF only, framed from the origin to
			// the bitmap size.
			emfMetafile = new Metafile(byteStream, setHandle, new Rectangle(0, 0, dummyBitmap.Width, dummyBitmap.Height), MetafileFrameUnit.Pixel, EmfType.EmfOnly);
		
			metafileGraphics = Graphics.FromImage(emfMetafile);
			svmToGdiTranslator.Render(_svm, metafileGraphics, null);
			// The metafile is complete only after its Graphics is disposed, so this must happen
			// before the handle is taken or byteStream is read.
			metafileGraphics.Dispose();
			dummyGraphics.ReleaseHdc(setHandle);
			hdcReleased = true;
			
			if(_type == MetafileType.Wmf)
			{
				// This enhanced metafile handle is freed with DeleteEnhMetaFile once conversion is
				// done.
				IntPtr eMetafile = emfMetafile.GetHenhmetafile();
				EmfToWmfBitsFlags    flags;
                int iMappingMode;

                //Get the size of the buffer required to hold the WMF records.
                iMappingMode = META_WRITE_FILECODE;
                flags = EmfToWmfBitsFlags.EmfToWmfBitsFlagsEmbedEmf;
				
				// Size query call; the result sizes the buffer filled by the next call.
				iSize = GdipEmfToWmfBits(eMetafile, 0, null, iMappingMode, flags);
				result = new byte[iSize];
				
				GdipEmfToWmfBits(eMetafile, iSize, result, iMappingMode, flags);
				
				//Copy to metafile
				IntPtr metafileresult = SetMetaFileBitsEx(iSize, result);
				metatasf = CopyMetaFile(metafileresult, _sFilename);
				DeleteMetaFile(metafileresult);
				DeleteEnhMetaFile(eMetafile);
				
				// A zero handle means the copy failed; the bitmap and its Graphics are disposed
				// here because the disposals after the finally block are skipped when an exception
				// leaves the method.
				if(metatasf == IntPtr.Zero)
				{
					dummyGraphics.Dispose();
					dummyBitmap.Dispose();
					throw new MetafileException();
				}
				
				// Frees only the handle to the copied metafile; the written file stays on disk.
				DeleteMetaFile(metatasf);
			}
			else //.EMF file only
			{
				// For EMF the recorded stream bytes are written as they are, with FileMode.Create
				// replacing any existing content.
				FileStream fileStream = new FileStream(_sFilename, FileMode.Create, FileAccess.Write);
				byteStream.WriteTo(fileStream);
				fileStream.Close();
			}
		}
		finally
		{
			// Cleanup runs on success and on failure: the metafile Graphics, the HDC if still
			// held, the metafile and the byte stream.
			if (metafileGraphics != null)
				metafileGraphics.Dispose();
			if (!hdcReleased)
				dummyGraphics.ReleaseHdc(setHandle);
			if (emfMetafile != null)
				emfMetafile.Dispose();
			byteStream.Dispose();
		}

        // Reached only when no exception was thrown; the failure branch above does the same
        // disposal before throwing.
        dummyGraphics.Dispose();
        dummyBitmap.Dispose();
	}

	/// <summary>
	/// Same pipeline as SaveAsMetafile, but appends the EMF or WMF bytes to _stream at its current
	/// position and leaves the stream open.
	/// </summary>
	public void WriteMetafile( SizedItem _svm, Stream _stream, MetafileType _type) 
	{	
		System.Drawing.Bitmap	dummyBitmap;
		System.Drawing.Graphics	dummyGraphics;
		System.IO.MemoryStream	byteStream;
		
		UInt32 iSize;

		byte[] allBytes;
		byte[] result;
		IntPtr metatasf;

		ElementRenderer4 svmToGdiTranslator = new ElementRenderer4(null);
		dummyBitmap = new System.Drawing.Bitmap(_svm.GetRoundedWidth(), _svm.GetRoundedHeight(), PixelFormat.Format32bppArgb);
		dummyGraphics = Graphics.FromImage(dummyBitmap);
		IntPtr setHandle = dummyGraphics.GetHdc();
		
		byteStream = new System.IO.MemoryStream();
		System.Drawing.Imaging.Metafile	emfMetafile = null;
		Graphics metafileGraphics = null;
		bool hdcReleased = false;
		
		try
		{
			emfMetafile = new Metafile(byteStream, setHandle, new Rectangle(0, 0, dummyBitmap.Width, dummyBitmap.Height), MetafileFrameUnit.Pixel, EmfType.EmfOnly);
		
			metafileGraphics = Graphics.FromImage(emfMetafile);
			svmToGdiTranslator.Render(_svm, metafileGraphics, null);
			metafileGraphics.Dispose();
			dummyGraphics.ReleaseHdc(setHandle);
			hdcReleased = true;
			
			if(_type == MetafileType.Wmf)
			{
				IntPtr eMetafile = emfMetafile.GetHenhmetafile();
				EmfToWmfBitsFlags    flags;
                int iMappingMode;

                //Get the size of the buffer required to hold the WMF records.
                iMappingMode = META_WRITE_FILECODE;
                flags = EmfToWmfBitsFlags.EmfToWmfBitsFlagsEmbedEmf;
				
				iSize = GdipEmfToWmfBits(eMetafile, 0, null, iMappingMode, flags);
				result = new byte[iSize];
				
				GdipEmfToWmfBits(eMetafile, iSize, result, iMappingMode, flags);
				
				//Copy to metafile
				IntPtr metafileresult = SetMetaFileBitsEx(iSize, result);
				// GetTempFileName creates an empty file, which CopyMetaFile then fills with the
				// WMF.
				string sTempFile = Path.GetTempFileName();
				try
				{
					metatasf = CopyMetaFile(metafileresult, sTempFile);
					DeleteMetaFile(metafileresult);
					DeleteEnhMetaFile(eMetafile);
					
					if(metatasf == IntPtr.Zero)
					{
						dummyGraphics.Dispose();
						dummyBitmap.Dispose();
						throw new MetafileException();
					}
					
					DeleteMetaFile(metatasf);
					
					// The whole temporary file is read into one array, sized to the file length,
					// before any of it is written to _stream.
					FileStream fs = File.OpenRead(sTempFile);
					try
					{
						allBytes = new byte[fs.Length];
						fs.Read(allBytes, 0, allBytes.Length);
					}
					finally
					{
						fs.Dispose();
					}
					
					_stream.Write(allBytes, 0, allBytes.Length);
				}
				finally
				{
					// The temp file is deleted once its bytes reach _stream, or when the copy fails.
					File.Delete(sTempFile);
				}
			}
			else //.EMF file only
			{				
				// ToArray copies all recorded EMF bytes; the length is cast to int for the Write
				// call.
				_stream.Write(byteStream.ToArray(), 0, (int) byteStream.Length);
			}
		}
		finally
		{
			if (metafileGraphics != null)
				metafileGraphics.Dispose();
			if (!hdcReleased)
				dummyGraphics.ReleaseHdc(setHandle);
			if (emfMetafile != null)
				emfMetafile.Dispose();
			byteStream.Dispose();
		}

        // As in SaveAsMetafile, this disposal runs only on success; the failure branch disposes
        // before throwing.
        dummyGraphics.Dispose();
        dummyBitmap.Dispose();
    }
}
