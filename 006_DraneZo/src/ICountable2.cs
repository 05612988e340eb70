/// <summary>
/// Reports a count as an integer.
/// </summary>
internal interface ICountable2
{
	int GetCount();
}
