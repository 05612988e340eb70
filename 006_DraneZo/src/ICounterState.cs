/// <summary>
/// Setters for a count, indexed double values and a name, plus access to a stroke style.
/// </summary>
internal interface ICounterState
{
	void SetCount(int count);

	void SetValue(int index, double value);

	void SetName(string name);

	IStrokeStyle2 GetStrokeStyle();
}
