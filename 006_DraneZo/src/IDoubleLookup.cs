/// <summary>
/// Maps a string key to a double value through a single Get method.
/// </summary>
internal interface IDoubleLookup
{
	double Get(string key);
}
