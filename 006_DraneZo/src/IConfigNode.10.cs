/// <summary>
/// Describes a named node in a configuration tree, with a path, text and child nodes found by name;
/// one GetNode overload also takes a create flag. Values come either from the node itself, through
/// GetValue and the As conversions, or from keyed entries through the Get methods. Each of these
/// comes in one form without a default and one that takes a fallback value.
/// </summary>
internal interface IConfigNode
{
	string GetName();

	string GetPath();

	string GetText();

	IConfigNode GetNode(string name);

	IConfigNode GetNode(string name, bool create);

	IConfigNode[] GetNodes();

	IConfigNode[] GetNodes(string name);

	string[] GetKeys();

	string GetString(string key);

	int GetInt32(string key);

	long GetInt64(string key);

	float GetSingle(string key);

	bool GetBoolean(string key);

	string GetValue();

	int AsInt32();

	float AsSingle();

	bool AsBoolean();

	long AsInt64();

	string GetValue(string defaultValue);

	int AsInt32(int defaultValue);

	long AsInt64(long defaultValue);

	float AsSingle(float defaultValue);

	bool AsBoolean(bool defaultValue);

	string GetString(string key, string defaultValue);

	int GetInt32(string key, int defaultValue);

	long GetInt64(string key, long defaultValue);

	float GetSingle(string key, float defaultValue);

	bool GetBoolean(string key, bool defaultValue);
}
