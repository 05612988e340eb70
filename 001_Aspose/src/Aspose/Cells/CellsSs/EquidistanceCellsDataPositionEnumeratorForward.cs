/*
 * Enumerates positions from mStartPosition up to mEndPosition in steps of dist. pos holds one step
 * below the next value, so MoveNext adds before returning. Example: start 2, end 8, dist 3 starts
 * pos at -1 and returns 2, 5, 8, then -12 once pos reaches 11.
 */
using Aspose.Cells;
namespace Aspose.Cells.CellsSs
{
	internal class EquidistanceCellsDataPositionEnumeratorForward : AbstractCellsDataPositionEnumerator
	{
		private readonly int dist;

		private int pos;

		internal EquidistanceCellsDataPositionEnumeratorForward(ICellsDataCollection data, int startId, int startPosition, int endId, int endPosition, int dist)
			: base(data, startId, startPosition, endId, endPosition)
		{
			this.dist = dist;
			pos = startPosition - dist;
		}

		public override int MoveNext()
		{
			pos += dist;
			if (pos > mEndPosition)
			{
				return -pos - 1;
			}
			return pos;
		}

		public override void MoveToId(int id)
		{
			// Ids at or before the start id restart the walk, so the next MoveNext returns
			// mStartPosition.
			if (id <= mStartId)
			{
				pos = mStartPosition - dist;
				return;
			}
			if (id == mEndId)
			{
				pos = mEndPosition - dist;
				return;
			}
			// Past the end id, pos is set to the end, so the next step exceeds mEndPosition and
			// the walk finishes.
			if (mEndId > -1 && id > mEndId)
			{
				pos = mEndPosition;
				return;
			}
			// A found position, or the decoded insertion point of a missing id, is stepped back by
			// dist so the next MoveNext returns it.
			pos = mData.GetPosition(id, mStartPosition, mEndPosition);
			if (pos < 0)
			{
				pos = -pos - 1;
			}
			pos -= dist;
		}

		public override void MoveToPosition(int newPos)
		{
			if (newPos < mStartPosition)
			{
				pos = mStartPosition - dist;
			}
			else if (newPos > mEndPosition)
			{
				pos = mEndPosition;
			}
			else
			{
				pos = newPos - dist;
			}
		}

		public override void Reset()
		{
			pos = mStartPosition - dist;
		}

		/// <summary>
		/// A negative value decodes to p and the next MoveNext returns p. A non-negative one
		/// resumes with prevPosition + dist, just after it.
		/// </summary>
		protected override void ResetPreviousPosition(int prevPosition)
		{
			if (prevPosition < 0)
			{
				pos = -prevPosition - 1 - dist;
			}
			else
			{
				pos = prevPosition;
			}
		}
	}
}
