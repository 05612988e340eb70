/*
 * Mutable value type holding a device record's pixel size, maximum width and width bytes. Copies
 * of it share the same Widths array.
 */
using Aspose.Cells.Internal.Rendering.TrueType;

namespace Aspose.Cells.Internal.Rendering.TrueType
{
	internal struct DeviceRecord
	{
		byte _pixelSize;
		byte _maximumWidth;
		byte[] _widths;

		internal byte PixelSize
		{
			get { return _pixelSize; }
			set { _pixelSize = value; }
		}

		internal byte MaximumWidth
		{
			get { return _maximumWidth; }
			set { _maximumWidth = value; }
		}

		internal byte[] Widths
		{
			get { return _widths; }
			set { _widths = value; }
		}
	}
}
