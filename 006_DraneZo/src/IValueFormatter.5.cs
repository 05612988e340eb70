/// <summary>
/// Encodes, evaluates, interpolates or formats a plk value, the last two with format and factor.
/// </summary>
internal interface IValueFormatter
{
	byte[] Encode(plk value);

	object Evaluate(plk value);

	kjq Interpolate(plk value, string format, double factor);

	string Format(plk value, string format, double factor);
}
