/// <summary>
/// Counter whose count can be read, set directly or raised by Increment; T0 is limited to reference
/// types.
/// </summary>
internal interface ICounter3<T0> where T0 : class
{
	int GetCount();

	void SetCount(int p0);

	void Increment();
}
