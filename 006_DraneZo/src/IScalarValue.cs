/// <summary>
/// Exposes a single double value.
/// </summary>
internal interface IScalarValue
{
	double GetValue();
}
