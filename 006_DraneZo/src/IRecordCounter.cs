/// <summary>
/// Counter constrained to a reference type T, with a getter, a setter and Reset.
/// </summary>
internal interface IRecordCounter<T> where T : class {
	int GetCount();
	void SetCount(int count);
	void Reset();
}
