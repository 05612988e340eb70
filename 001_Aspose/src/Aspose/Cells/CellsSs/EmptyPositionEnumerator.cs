/*
 * Enumerator that returns the same nextPos from every MoveNext and ignores all repositioning.
 * Loops such as the RemoveRange walks stop on a negative value, so a negative nextPos makes them
 * visit nothing.
 */
using Aspose.Cells;
namespace Aspose.Cells.CellsSs
{
	internal class EmptyPositionEnumerator : IPositionEnumerator
	{
		private readonly int nextPos;

		public EmptyPositionEnumerator(int nextPos)
		{
			this.nextPos = nextPos;
		}

		public int MoveNext()
		{
			return nextPos;
		}

		public void MoveToId(int id)
		{
		}

		public void MoveToPosition(int newPos)
		{
		}

		public void Reset()
		{
		}

		public void Sync(int prevId, int prevPos)
		{
		}
	}
}
