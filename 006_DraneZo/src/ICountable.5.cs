/// <summary>
/// Reports how many items there are as an int.
/// </summary>
internal interface ICountable
{
	int GetCount();
}
