/// <summary>
/// Supplies a title string through a single getter.
/// </summary>
internal interface ITitleProvider
{
	string GetTitle();
}
