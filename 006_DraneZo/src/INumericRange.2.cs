/// <summary>
/// Range contract that tests whether a double falls inside it and clamps a double to it.
/// </summary>
internal interface INumericRange : IRange
{
	bool Contains(double value);

	double Clamp(double value);
}
