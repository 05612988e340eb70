/// <summary>
/// Reads named, indexed values as objects or doubles. Variants add a fallback value, a scaling
/// switch or extra bool flags, and one indexed form takes a fallback array. SetNames supplies the
/// list of names as a NodeList of strings.
/// </summary>
internal interface IPropertyAccessor
{
	object GetObject(string name, int index, bool flag, bool fallback);

	double GetDouble(string name, int index, bool flag);

	object GetObjectOrDefault(string name, int index, object fallback);

	double GetDoubleOrDefault(string name, int index, double fallback);

	double GetScaledDouble(string name, int index, double fallback, bool scaled);

	object GetScaledObject(string name, int index, object fallback, bool scaled);

	object GetFlaggedObject(string name, int index, bool flag, bool fallback, bool option);

	double GetFlaggedDouble(string name, int index, bool flag, bool fallback);

	object GetIndexedObject(string name, int index, object[] fallback);

	void SetNames(NodeList<string> names);
}
