/// <summary>
/// Declares a configuration tree whose nodes have a name, path and text, return one child by name
/// (optionally created) or several children, and list their keys. Typed reads come in two families:
/// As… reads the node itself and Get… reads by key. Each family covers string, int, long, float and
/// bool, and each read has a form with a default value and a form without.
/// </summary>
internal interface IConfigNode
{
	string GetName();

	string GetPath();

	string GetText();

	IConfigNode GetChild(string name);

	IConfigNode GetChild(string name, bool create);

	IConfigNode[] GetChildren();

	IConfigNode[] GetChildren(string name);

	string[] GetKeys();

	string GetString(string key);

	int GetInt(string key);

	long GetLong(string key);

	float GetFloat(string key);

	bool GetBool(string key);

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

	string GetString(string key, string defaultValue);

	int GetInt(string key, int defaultValue);

	long GetLong(string key, long defaultValue);

	float GetFloat(string key, float defaultValue);

	bool GetBool(string key, bool defaultValue);
}
