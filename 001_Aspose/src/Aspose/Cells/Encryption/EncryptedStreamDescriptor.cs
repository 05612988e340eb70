/*
 * Plain mutable record holding a stream's offset, size, block, flag and name, with no behaviour of
 * its own.
 */
namespace Aspose.Cells.Encryption
{
	internal class EncryptedStreamDescriptor
	{
		internal int StreamOffset;

		internal int StreamSize;

		internal int Block;

		internal bool IsStream;

		internal string StreamName;
	}
}
