/*
 * Saves the bitmap from an image source to a file or stream, in the format an ImageFormatSetting
 * selects. Every path ends in SaveToStreamWithOptions. That method wraps the target in a
 * TrackingStream, and its finally block reports usage and updates the memory monitor even when
 * saving throws. Options that are not an ImageFormatSetting produce BMP, while TIFF and unlisted
 * formats throw ArgumentOutOfRangeException.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

internal sealed class ImageSaver {
	private readonly IImageSource2 source;
	public ImageSaver(IImageSource2 imageSource) {
		source = imageSource;
	}
	public void SaveToFile(string path) {
		SaveToFileWithOptions(path, new ImageFormatSetting());
	}
	public void SaveToFileWithOptions(string path, ISaveOptions options) {
		// FileMode.Create replaces any existing file, and the using block closes it even when
		// saving fails.
		using (FileStream stream = new System.IO.FileStream(path, FileMode.Create, System.IO.FileAccess.Write)) {
			SaveToStreamWithOptions(stream, options);
		}
	}
	public void SaveToStream(Stream stream) {
		SaveToStreamWithOptions(stream, new ImageFormatSetting());
	}
	public void SaveToStreamWithOptions(Stream stream, ISaveOptions options) {
		// Reassigning the parameter sends every write below through the tracker, which the finally
		// block then casts back.
		stream = new TrackingStream(stream, 0L);
		try {
			ImageFormatSetting setting = options as ImageFormatSetting;
			// The bitmap is produced before the format is checked, so the formats that throw still
			// create one.
			Bitmap bitmap = source.ToBitmap();
			if (setting == null) {
				bitmap.Save(stream, ImageFormat.Bmp);
				return;
			}
			System.IO.MemoryStream buffer;
			SelneNo.Image image;
			Graphics graphics;
			ImageCodecInfo codec;
			Encoder encoder;
			EncoderParameters parameters;
			switch(setting.Format())
			{case DraneZo.Drawing.ImageFormat.Bmp:
			bitmap.Save(stream, ImageFormat.Bmp);
			return;
			case DraneZo.Drawing.ImageFormat.Dicom:
			// DICOM output goes through a BMP copy in memory that SelneNo loads back. The
			// buffer is rewound so loading starts at the first byte.
			buffer = new MemoryStream();
			try {
				bitmap.Save(buffer, ImageFormat.Bmp);
				buffer.Seek(0L, SeekOrigin.Begin);
				image = SelneNo.Image.Load(buffer);
				try {
					XorEncodedRecord.SubmitDefault(image);
					image.Save(stream, new SelneNo.ImageOptions.DicomOptions());
					return;
				} finally {
					if(image != null)
					{
						((IDisposable)image).Dispose();
					}
				}
			} finally {
				if(buffer != null)
				{
					((IDisposable)buffer).Dispose();
				}
			}
			case DraneZo.Drawing.ImageFormat.Jpeg:
			// JPEG uses a single encoder parameter, the quality taken from Compression and cast to
			// long.
			codec = PdfUtility.FindImageCodec(StringDecoder2.GetString(1580723857));
			encoder = Encoder.Quality;
			parameters = new EncoderParameters(1);
			parameters.Param[0] = new EncoderParameter(encoder, (long)setting.Compression());
			bitmap.Save(stream, codec, parameters);
			return;
			case DraneZo.Drawing.ImageFormat.Gif:
			bitmap.Save(stream, ImageFormat.Gif);
			return;
			case DraneZo.Drawing.ImageFormat.Png:
			bitmap.Save(stream, ImageFormat.Png);
			return;
			case DraneZo.Drawing.ImageFormat.Emf:
			Metafile metafile;
			// A metafile needs a reference device context. It is borrowed from a Graphics on the
			// bitmap and released before drawing starts.
			Graphics referenceGraphics = Graphics.FromImage(bitmap);
			IntPtr hdc = referenceGraphics.GetHdc();
			try {
				metafile = new Metafile(stream, hdc);
			} finally {
				referenceGraphics.ReleaseHdc(hdc);
				referenceGraphics.Dispose();
			}
			try {
				graphics = Graphics.FromImage(metafile);
				try {
					graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
					// Draws the bitmap at its own pixel size into the metafile, with anti-aliasing
					// on.
					graphics.DrawImage(bitmap, new Rectangle(0, 0, bitmap.Width, bitmap.Height), 0, 0, bitmap.Width, bitmap.Height, GraphicsUnit.Pixel);
					return;
				}
				finally {
					if(graphics != null)
					{
						((IDisposable)graphics).Dispose();
					}
				}
			} finally {
				((IDisposable)metafile).Dispose();
			}
			// TIFF shares the default branch and throws.
			case DraneZo.Drawing.ImageFormat.Tiff:
			default:
			throw new ArgumentOutOfRangeException();}
		}
		finally {
			(stream as TrackingStream).ReportUsage();
			MemoryMonitor.GetInstance().SetLong(1L);
		}
	}
}
