/// <summary>
/// Sets a name and a value, both given as strings.
/// </summary>
internal interface IStringSetter
{
	void SetName(string value);

	void SetValue(string value);
}
