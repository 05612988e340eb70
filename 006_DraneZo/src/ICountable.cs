/// <summary>
/// Integer sequence that reports a Count and returns the int at a given index.
/// </summary>
internal interface ICountable
{
	int Count();
	int ItemAt(int index);
}
