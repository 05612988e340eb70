/// <summary>
/// Counter contract with reset, increment by an amount returning an int, and accessors for value,
/// limit, offset, step and label.
/// </summary>
internal interface ICounterState
{
	void Reset();

	int Increment(int amount);

	int GetValue();

	int GetLimit();

	void SetLimit(int limit);

	void ClearLimit();

	void SetOffset(int offset);

	void SetStep(int step);

	int GetStep();

	string GetLabel();
}
