/*
 * Turns an int into an adjusted int, with an overload that also takes a limit.
 */
#pragma warning disable CS1591
internal interface IAdjuster
{
	int Adjust(int value);

	int Adjust(int value, int limit);
}
#pragma warning restore CS1591
