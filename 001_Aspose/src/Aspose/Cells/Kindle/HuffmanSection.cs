/*
 * Stores only the byte length and passes null raw data to the base.
 */
namespace Aspose.Cells.Kindle
{
	internal class HuffmanSection : Section
	{
		private int Size;

		public HuffmanSection(byte[] r)
			: base("Huffman", null)
		{
			Size = r.Length;
		}

		/// <summary>
		/// Returns the length captured at construction.
		/// </summary>
		internal override int GetSize()
		{
			return Size;
		}
	}
}
