/// <summary>
/// Gets and sets a string name.
/// </summary>
internal interface IStringHolder
{
	void SetName(string value);

	string GetName();
}
