/// <summary>
/// Indexed table of names, each with a prefix, namespace and value, where values can also be looked
/// up by name.
/// </summary>
internal interface IStringTable
{
	int GetCount();

	string GetName(int index);

	string GetPrefix(int index);

	string GetNamespace(int index);

	string GetValue(int index);

	string GetValue(string name);
}
