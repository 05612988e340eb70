/*
 * Holds the position, name, file number, sequence number, offset and length of one fragment.
 * RawPosition and xhtml are not set by the constructor.
 */
namespace Aspose.Cells.Kindle
{
	internal class FragmentItem
	{
		internal int FilePosition;

		internal int RawPosition;

		internal string Name;

		internal int FileNum;

		internal int SquenceNum;

		internal int StartOffset;

		internal int Length;

		public int xhtml;

		public FragmentItem(int filePos, string name, int fileNum, int sequenceNum, int off, int len)
		{
			FilePosition = filePos;
			Name = name;
			FileNum = fileNum;
			SquenceNum = sequenceNum;
			StartOffset = off;
			Length = len;
		}
	}
}
