/// <summary>
/// Reports a done flag and the current object, and can be reset.
/// </summary>
internal interface IResettable2
{
	bool IsDone();

	object GetCurrent();

	void Reset();
}
