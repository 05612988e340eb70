/*
 * Holds a source bitmap together with a per-channel integer difference that is laid out like its
 * 24bpp pixel buffer, and builds images from the two. GetDestinationImage adds each difference to
 * the matching source byte and clamps the sum to 0–255, which gives the changed image.
 * DifferenceToImage paints each pixel whose difference is nonzero in one color and every other
 * pixel in a second color. Both methods lock the bitmaps as Format24bppRgb, copy the pixels into
 * managed byte arrays with Marshal.Copy, work on those arrays and copy the result back. The
 * instance owns SourceImage and disposes it, while each returned bitmap is new and belongs to the
 * caller.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace DraneZo.Comparison
{
	/// <summary>
	/// Differences between images.
	/// </summary>
	public sealed class ImagesDifference : IDisposable
	{

		private bool __disposed;

		private readonly Bitmap _image;
		/// <summary>
		/// Indexed exactly like the locked 24bpp buffer, as row * stride + column * 3, with the
		/// bytes in blue, green, red order. It must hold at least stride * height entries for the
		/// source, or the loops below throw IndexOutOfRangeException.
		/// </summary>
		private readonly int[] _difference;
		private readonly int stride;
		private readonly int height;

		internal ImagesDifference(Bitmap image, int[] difference, int stride, int height)
		{
			_image = image;
			_difference = difference;
			this.stride = stride;
			this.height = height;
		}

		/// <summary>
		/// Get SourceImage to apply difference. The function modifies the object.
		/// </summary>
		public Bitmap SourceImage => _image;

		/// <summary>
		/// Get modified SourceImage with Difference.
		/// </summary>
		public int[] Difference => _difference;

		/// <summary>
		/// Stride.
		/// </summary>
		public int Stride => stride;

		/// <summary>
		/// Height.
		/// </summary>
		public int Height => height;

		/// <summary>
		/// Get modified SourceImage with Difference.
		/// </summary>
		/// <returns>Modified SourceImage with Difference.</returns>
		public Bitmap GetDestinationImage()
		{
		    Bitmap image = this.SourceImage;
 
		    Bitmap outputImage = new Bitmap(image.Width, image.Height, PixelFormat.Format24bppRgb);
		    BitmapData bmOutputData = outputImage.LockBits(new System.Drawing.Rectangle(0, 0, outputImage.Width, outputImage.Height),
		        ImageLockMode.ReadWrite, PixelFormat.Format24bppRgb);

            // Output rows are indexed below with the source stride s. Both bitmaps have the same
            // width and the 24bpp format, so their rows line up byte for byte.
            byte[] bytesOutputImage = new byte[bmOutputData.Stride * bmOutputData.Height];
 
		    // copy bits from image to byte array.
		    BitmapData bmImageData = image.LockBits(new System.Drawing.Rectangle(0, 0, image.Width, image.Height), ImageLockMode.ReadWrite,
		        PixelFormat.Format24bppRgb);
		    
		    byte[] bytesImage = new byte[bmImageData.Stride * bmImageData.Height];
		    Marshal.Copy(bmImageData.Scan0, bytesImage, 0, bytesImage.Length);

		    
		    int w = bmImageData.Width;
		    int h = bmImageData.Height;
		    int s = bmImageData.Stride;
		    int[] d = Difference;
		    int index;
		    int j;
		
		    for (int i = 0; i < h; i++)
		    {
			    // The stride can exceed w * 3 because rows are padded, so each row start comes
			    // from the stride, and the padding bytes of the output stay zero.
			    int offset = i * s;
			    for (j = 0; j < w; j++)
			    {
				    index = offset + j * 3;
				    // For example, a source byte of 250 with a difference of 10 gives 260, which
				    // is clamped to 255. A source byte of 5 with a difference of -9 gives -4,
				    // which is clamped to 0.
				    bytesOutputImage[index    ] = (byte)Clamp(bytesImage[index    ] + d[index    ], 0, 255);
				    bytesOutputImage[index + 1] = (byte)Clamp(bytesImage[index + 1] + d[index + 1], 0, 255);
				    bytesOutputImage[index + 2] = (byte)Clamp(bytesImage[index + 2] + d[index + 2], 0, 255);
			    }
		    }

		    // copy bits from byte array to output image.
		    Marshal.Copy(bytesOutputImage, 0, bmOutputData.Scan0, bytesOutputImage.Length);
		    // Both bitmaps have to be unlocked before they can be used again. SourceImage stays
		    // owned by this instance.
		    image.UnlockBits(bmImageData);
		    outputImage.UnlockBits(bmOutputData);
		    return outputImage;
		}

		/// <summary>
		/// Get Difference as colored image.
		/// </summary>
		/// <param name="color">Color to highlight the differences.</param>
		/// <param name="backgroundColor">Color to show non-differences.</param>
		/// <returns>Bitmap representing the differences.</returns>
		public Bitmap DifferenceToImage(Color color, Color backgroundColor)
		{
            Bitmap image = this.SourceImage;
		    Bitmap outputImage = new Bitmap(image.Width, image.Height, PixelFormat.Format24bppRgb);
		    BitmapData bmOutputData = outputImage.LockBits(new System.Drawing.Rectangle(0, 0, outputImage.Width, outputImage.Height),
		        ImageLockMode.ReadWrite, PixelFormat.Format24bppRgb);

            byte[] bytesOutputImage = new byte[bmOutputData.Stride * bmOutputData.Height];

            int w = bmOutputData.Width;
            int h = bmOutputData.Height;
            int s = bmOutputData.Stride;
            int[] d = Difference;
            int index,
                j,
                o;

            System.Drawing.Color diffColor = color.ToRgb(),
                noDiffColor = backgroundColor.ToRgb();

            for (int i = 0; i < h; i++)
            {
                o = i * s;
                for (j = 0; j < w; j++)
                {
                    index = o + j * 3;
                    // A pixel counts as changed when any one of its three channel differences is
                    // nonzero, even if the other two are zero.
                    if (d[index    ] != 0 ||
                        d[index + 1] != 0 ||
                        d[index + 2] != 0)
                    {
                        // Bytes are stored blue first, so B goes at index and R at index + 2.
                        bytesOutputImage[index] = diffColor.B;
                        bytesOutputImage[index + 1] = diffColor.G;
                        bytesOutputImage[index + 2] = diffColor.R;

                    }
                    else
                    {
                        bytesOutputImage[index] = noDiffColor.B;
                        bytesOutputImage[index + 1] = noDiffColor.G;
                        bytesOutputImage[index + 2] = noDiffColor.R;

                    }
                }
            }

            // copy bits from byte array to output image.
		    Marshal.Copy(bytesOutputImage, 0, bmOutputData.Scan0, bytesOutputImage.Length);
			outputImage.UnlockBits(bmOutputData);
			return outputImage;
		}

		/// <summary>
		/// Returns min for values below it, max for values above it, and the value itself
		/// otherwise.
		/// </summary>
		private static int Clamp(int value, int min, int max)
		{
			if (value < min)
				return min;
			if (value > max)
				return max;
			return value;
		}

		#region IDisposable Members

		public void Dispose() => this.Dispose(true);

        private void Dispose(bool disposing)
        {
            if (this.__disposed)
                return;
            // Only SourceImage is released here. Bitmaps returned by the two methods above must be
            // disposed by whoever received them. The flag makes a second Dispose call do nothing.
            if (disposing && this.SourceImage != null)
                this.SourceImage.Dispose();
            this.__disposed = true;
        }

        #endregion
    }
}
