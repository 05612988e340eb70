/*
 * Sealed holder for one raw byte array, null until assigned.
 */
namespace DraneZo
{
	internal sealed class ResourceBlob
	{
		public byte[] Bytes;
	}
}
