/*
 * Enumerates positions from mEndPosition down to mStartPosition in steps of dist. pos holds one
 * step above the next value, so MoveNext subtracts before returning. Example: start 2, end 8, dist
 * 3 starts pos at 11 and returns 8, 5, 2, then -3.
 */
using Aspose.Cells;
namespace Aspose.Cells.CellsSs
{
	internal class EquidistanceCellsDataPositionEnumeratorBackward : AbstractCellsDataPositionEnumerator
	{
		private readonly int dist;

		private int pos;

		internal EquidistanceCellsDataPositionEnumeratorBackward(ICellsDataCollection data, int startId, int startPosition, int endId, int endPosition, int dist)
			: base(data, startId, startPosition, endId, endPosition)
		{
			this.dist = dist;
			pos = endPosition + dist;
		}

		public override int MoveNext()
		{
			pos -= dist;
			if (pos < mStartPosition)
			{
				// The end is signalled by the negative value -mStartPosition - 1, so callers that
				// stop on negatives end here.
				return -mStartPosition - 1;
			}
			return pos;
		}

		public override void MoveToId(int id)
		{
			// An id below the range puts pos at the start, so the next MoveNext falls below it and
			// ends.
			if (id < mStartId)
			{
				pos = mStartPosition;
			}
			else if (id == mStartId)
			{
				pos = mStartPosition + dist;
			}
			else if (mEndId > -1 && id >= mEndId)
			{
				pos = mEndPosition + dist;
			}
			else
			{
				// A negative result from GetPosition encodes the insertion point p as -p - 1.
				// After decoding, the next MoveNext returns the position just below p; a found
				// position is instead returned itself.
				pos = mData.GetPosition(id, mStartPosition, mEndPosition);
				if (pos < 0)
				{
					pos = -pos - 1;
				}
				else
				{
					pos += dist;
				}
			}
		}

		public override void MoveToPosition(int newPos)
		{
			if (newPos < mStartPosition)
			{
				pos = mStartPosition;
			}
			else if (newPos > mEndPosition)
			{
				pos = mEndPosition + dist;
			}
			else
			{
				pos = newPos + dist;
			}
		}

		public override void Reset()
		{
			pos = mEndPosition + dist;
		}

		/// <summary>
		/// A negative prevPosition is decoded the same way; the stored value is one step above the
		/// next value returned.
		/// </summary>
		protected override void ResetPreviousPosition(int prevPosition)
		{
			if (prevPosition < 0)
			{
				pos = -prevPosition - 1;
			}
			else
			{
				pos = prevPosition;
			}
		}
	}
}
