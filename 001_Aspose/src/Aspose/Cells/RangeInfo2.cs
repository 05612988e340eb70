/*
 * Holds a start index, an end index and a name together.
 */
namespace Aspose.Cells
{
	internal sealed class RangeInfo2
	{
		internal int StartIndex;

		internal int EndIndex;

		internal string Name;
	}
}
