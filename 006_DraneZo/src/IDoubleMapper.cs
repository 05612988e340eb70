/// <summary>
/// Math function that tests whether it matches a double and maps one double to another.
/// </summary>
internal interface IDoubleMapper : IMathFunction
{
	bool Matches(double value);

	double Apply(double value);
}
