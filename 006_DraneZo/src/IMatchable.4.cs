/// <summary>
/// Tests an aara node and returns a bool.
/// </summary>
internal interface IMatchable
{
	bool Matches(aara node);
}
