/// <summary>
/// Takes a double minimum, a double maximum and an exact flag through separate setters, then yields
/// a NumericRange.
/// </summary>
internal interface INumericSink
{
	void SetMinimum(double minimum);
	void SetMaximum(double maximum);
	void SetExact(bool exact);
	NumericRange GetResult();
}
