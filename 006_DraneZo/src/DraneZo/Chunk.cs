/*
 * Mutable data holder pairing a CMapEntryKind header with a raw byte array.
 */
namespace DraneZo
{
	internal sealed class Chunk
	{
		public CMapEntryKind Header;

		public byte[] Data;
	}
}
