/// <summary>
/// A non-generic cursor contract: advance with MoveNext, read with GetCurrent, and call Reset.
/// </summary>
internal interface IIterator
{
	bool MoveNext();

	object GetCurrent();

	void Reset();
}
