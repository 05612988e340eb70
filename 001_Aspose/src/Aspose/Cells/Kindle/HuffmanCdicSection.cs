/*
 * Keeps only the length of the given bytes and passes null raw data to the base.
 */
namespace Aspose.Cells.Kindle
{
	internal class HuffmanCdicSection : Section
	{
		private int Size;

		public HuffmanCdicSection(byte[] r)
			: base("Huffman CDIC", null)
		{
			Size = r.Length;
		}

		/// <summary>
		/// Returns the stored length instead of a length taken from raw data.
		/// </summary>
		internal override int GetSize()
		{
			return Size;
		}
	}
}
