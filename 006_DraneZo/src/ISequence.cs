/// <summary>
/// Walks a sequence of T forward with HasNext and Next, and can Reset.
/// </summary>
internal interface ISequence<T>
{
	bool HasNext();
	T Next();
	void Reset();
}
