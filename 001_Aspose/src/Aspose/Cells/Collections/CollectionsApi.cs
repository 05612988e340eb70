/*
 * Declares index-based collection contracts: an enumerator whose Next returns int indexes, a
 * collection that maps positions to indexes between a low and a high position, and a list that
 * yields its indexes either through an enumerator or as an int array.
 */
namespace Aspose.Cells.Collections
{
	#region class interface
	internal interface IIndexEnumerator
	{
		void Reset();
		int Next();
	}
	internal interface IIndexedCollection
	{
		int Count
		{
			get;
		}
		int LowPosition
		{
			get;
		}
		int HighPosition
		{
			get;
		}
		int GetSequencePosition(int fromPos, int sequenceDistance);
		int GetMiddlePosition(int low, int high);
		int GetMaxDistancePosition(int fromPos, int indexDistance);
		int GetIndex(int position);
	}
	internal interface IIndexedList
	{
		int Count
		{
			get;
		}
		int GetIndex(int position);

		IIndexEnumerator GetEnumerator();
		int[] ToArray();
		bool ArrayBacked
		{
			get;
		}
	}
	#endregion
}
