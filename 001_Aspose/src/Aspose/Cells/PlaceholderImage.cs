/*
 * Stands in for a picture that has raw bytes and a known size but no decoded Image. GetImage
 * returns null, and it reports 8 bits per pixel, the default color space, no palette and no alpha.
 */
using System.Drawing;
namespace Aspose.Cells
{
internal sealed class PlaceholderImage : Drawable
	{
		private Size size;

		public PlaceholderImage(byte[] data, Size size)
		{
			this.size = size;
			base.imageData = data;
		}

		internal override Image GetImage()
		{
			return null;
		}

		internal override int GetWidth()
		{
			return this.size.Width;
		}

		internal override int GetHeight()
		{
			return this.size.Height;
		}

		internal override int BitsPerPixel
		{
			get
			{
				return 8;
			}
		}

		internal override ColorSpace2 GetFormat()
		{
			return ColorSpace2.GetDefault();
		}

		internal override bool IsIndexed()
		{
			return false;
		}

		internal override bool HasAlpha()
		{
			return false;
		}
	}
}
