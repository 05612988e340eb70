/// <summary>
/// Enumerator-style cursor that advances with MoveNext, reads with GetCurrent and restarts with
/// Reset.
/// </summary>
internal interface ISequenceCursor<T>
{
	bool MoveNext();

	T GetCurrent();

	void Reset();
}
