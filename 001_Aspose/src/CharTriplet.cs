/// <summary>
/// Holds three characters, a digit count and a count that starts at one.
/// </summary>
internal sealed class CharTriplet
{
	//fields
	internal char Leading, Separator, Trailing;
	internal int Digits;
	internal int Count = 1;

	public CharTriplet()
	{}
}
