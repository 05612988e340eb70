/// <summary>
/// Text holder with a setter and a getter.
/// </summary>
internal interface IStringAccessor
{
	void SetText(string text);

	string GetText();
}
