/// <summary>
/// Reports a position both as an int and as a long.
/// </summary>
internal interface IPositioned
{
	int GetPosition();

	long GetLongPosition();
}
