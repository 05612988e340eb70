/// <summary>
/// Holds a settable integer index alongside a readable qic segment.
/// </summary>
internal interface IIndexTracker
{
	qic GetSegment();

	int GetIndex();

	void SetIndex(int index);
}
