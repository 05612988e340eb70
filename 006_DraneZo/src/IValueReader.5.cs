/// <summary>
/// Reads values by name and index as objects, doubles, flags or arrays; ReadInteger also returns a
/// double. Most reads take required and strict flags, while the OrDefault overloads take a fallback
/// value in place of the required flag. SetNames takes a list of name strings.
/// </summary>
internal interface IValueReader
{
	object ReadObject(string name, int index, bool required, bool strict);
	double ReadNumber(string name, int index, bool required);
	object ReadObjectOrDefault(string name, int index, object defaultValue);
	double ReadNumberOrDefault(string name, int index, double defaultValue);
	double ReadNumberOrDefault(string name, int index, double defaultValue, bool strict);
	object ReadObjectOrDefault(string name, int index, object defaultValue, bool strict);
	object ReadFlag(string name, int index, bool required, bool defaultValue, bool strict);
	double ReadInteger(string name, int index, bool required, bool strict);
	object ReadArray(string name, int index, object[] defaultValues);
	void SetNames(IValueList<string> names);
}
