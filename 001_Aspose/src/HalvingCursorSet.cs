/*
 * After Reset, the cursor visits the odd indices of a sequence of given length, plus its last
 * index when the length is odd.
 */
using System.Reflection;
using System.Runtime.CompilerServices;

internal abstract partial class HalvingCursorSet : SequenceBase
{
	[DefaultMember("Item")]
	private sealed partial class HalvingCursor : CursorBase
	{
		public HalvingCursor(int total)
		{
			length = total;
		}

		[SpecialName]
		public override int Count()
		{
			// Matches the visits: length 5 gives 3 (1, 3, 4); length 4 gives 2 (1, 3).
			return (length + 1) / 2;
		}

		[SpecialName]
		public override int NextIndex(int i)
		{
			if (i >= length - 1)
			{
				return i;
			}
			return i << 1;
		}

		public override bool MoveNext()
		{
			index += 2;
			if (index < length)
			{
				return true;
			}
			else if (index == length)
			{
				// Landing exactly on length clamps to the final element.
				index = length - 1;
				return true;
			}
			return false;
		}

		public override void Reset()
		{
			index = -1;
		}

		[SpecialName]
		public override int Position()
		{
			return index;
		}
	}
}
