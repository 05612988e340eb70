/// <summary>
/// Extends IFormatter3 with a method that formats a T0 into a string, using an aaed.
/// </summary>
internal interface IFormatter<T0> : IFormatter3
{
	string Format(T0 p0, aaed p1);
}
