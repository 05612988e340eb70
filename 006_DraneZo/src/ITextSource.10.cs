/// <summary>
/// Supplies style counters and a name string.
/// </summary>
internal interface ITextSource
{
	IStyleCounters GetCounters();
	string GetName();
}
