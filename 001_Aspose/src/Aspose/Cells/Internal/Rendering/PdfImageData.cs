/*
 * Abstract description of an image for PDF output. Subclasses report the image, its size, bits per
 * component, color space, transparency and whether it is ready for inline use. They also fill the
 * protected color, alpha and palette arrays, which the base exposes through getters.
 */
using System.Drawing;

namespace Aspose.Cells.Internal.Rendering
{
	internal abstract class PdfImageData
	{
		internal abstract Image Image { get; }

		internal byte[] ColorValues
		{
			get
			{
				return mColorValues;
			}
		}

		internal byte[] AlphaValues
		{
			get
			{
				return mAlphaValues;
			}
		}

		internal Color[] ColorTable
		{
			get
			{
				return mColorTable;
			}
		}

		internal abstract int Width { get; }

		internal abstract int Height{ get; }

		[Aspose.Cells.Internal.Porting.JavaThrows(true)]
		internal abstract int BitsPerComponent { get; }

		internal abstract PdfColorSpace ColorSpace { get; }

		internal abstract bool ContainsTransparency { get; }

		internal abstract bool IsReadyForInline { get; }

		/// <summary>
		/// Empty here; a subclass overrides it to free its own buffers.
		/// </summary>
		internal virtual void ReleasDataSpace()
		{
		}

		internal void ForPorting(Color color)
		{
		}

		protected PdfImageData()
		{			
		}

		protected byte[] mColorValues;

		protected byte[] mAlphaValues;

		protected Color[] mColorTable;
	}
}
