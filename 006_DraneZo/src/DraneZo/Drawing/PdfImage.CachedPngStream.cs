using System;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;

namespace DraneZo.Drawing
{
	public sealed partial class PdfImage : IDisposable
	{
		private Stream bitmapStream;

		/// <summary>
		/// Encoded as PNG on first access and then cached. A later SetImage doesn't refresh it, and
		/// the stream is positioned at its start after encoding.
		/// </summary>
		public Stream BitmapStream
		{
			get
			{
				if (bitmapStream == null)
				{
					bitmapStream = new MemoryStream();
					GetImage().Save(bitmapStream, ImageFormat.Png);
					bitmapStream.Position = 0;
				}
				return bitmapStream;
			}
		}

		public PdfImage(Stream imageStream)
		{
			SetImage(System.Drawing.Image.FromStream(imageStream));
		}

		/// <summary>
		/// The image keeps the file open until it is disposed.
		/// </summary>
		public PdfImage(string filename)
		{
			SetImage(System.Drawing.Image.FromFile(filename));
		}

		internal PdfImage(System.Drawing.Image originalImage)
		{
			SetImage(originalImage);
		}

		internal System.Drawing.Image GetImage()
		{
			return gwll;
		}

		internal void SetImage(System.Drawing.Image image)
		{
			gwll = image;
		}

		/// <summary>
		/// Returns null when the image is not a Bitmap.
		/// </summary>
		internal System.Drawing.Bitmap GetBitmap()
		{
			return gwll as System.Drawing.Bitmap;
		}

		public void Dispose()
		{
			GetImage().Dispose();
		}
	}
}
