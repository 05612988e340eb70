/// <summary>
/// Gives a name, a description and a ypn result through three getters.
/// </summary>
internal interface ITextLookup
{
	string GetName();

	string GetDescription();

	ypn GetResult();
}
