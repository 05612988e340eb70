/*
 * Declares the abstract contract for an image source: format and raw bytes, data and payload
 * access, a count, indexed reads, and compression and flag checks. Its only stored state is the
 * Rows, Columns and Depth fields.
 */
using Aspose.Cells.Drawing;

internal abstract class ImageSource2
{
	internal int Rows;

	internal int Columns;

	internal int Depth;

	[BoolFlag(true)]
	internal abstract ImageType Format { get; }

	[BoolFlag(true)]
	internal abstract byte[] ImageBytes { get; }

	internal abstract byte[] GetData();

	internal abstract byte[] GetPayload();

	[BoolFlag(true)]
	internal abstract void SetData(byte[] data);

	internal abstract int GetCount();

	internal abstract void SetCount(int count);

	internal abstract int ReadIndex(int position);

	internal abstract bool IsCompressed();

	internal abstract byte GetFlags();

	[BoolFlag(true)]
	internal abstract void WriteChunk(byte[] data, int offset, int length, string name);
}
