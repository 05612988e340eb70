/// <summary>
/// Phases numbered 0 to 6 by name, with Unset equal to -1.
/// </summary>
internal enum Phase
{
	Unset = -1,
	Zero,
	One,
	Two,
	Three,
	Four,
	Five,
	Six
}
