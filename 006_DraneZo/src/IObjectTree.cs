/// <summary>
/// Named tree node with a value and a path, whose children can be found by name, created on request
/// or listed. Attributes are read by name, and values convert to string, int, long, float or bool.
/// Each typed reader also has an overload that takes a default value.
/// </summary>
internal interface IObjectTree
{
	string GetName();

	string GetValue();

	string GetPath();

	IObjectTree GetChild(string name);

	IObjectTree GetChild(string name, bool create);

	IObjectTree[] GetChildren();

	IObjectTree[] GetChildren(string name);

	string[] GetAttributeNames();

	string GetString(string name);

	int GetInt(string name);

	long GetLong(string name);

	float GetFloat(string name);

	bool GetBool(string name);

	string AsString();

	int AsInt();

	float AsFloat();

	bool AsBool();

	long AsLong();

	string AsString(string defaultValue);

	int AsInt(int defaultValue);

	long AsLong(long defaultValue);

	float AsFloat(float defaultValue);

	bool AsBool(bool defaultValue);

	string GetString(string name, string defaultValue);

	int GetInt(string name, int defaultValue);

	long GetLong(string name, long defaultValue);

	float GetFloat(string name, float defaultValue);

	bool GetBool(string name, bool defaultValue);
}
