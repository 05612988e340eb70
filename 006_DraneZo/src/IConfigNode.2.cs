/// <summary>
/// Configuration tree node that has a name, a path, a string value and child nodes. A child is
/// fetched by name, and the overload with a bool may create it during lookup; children can also be
/// listed all at once or filtered by name. Keyed getters read typed values, and each has an
/// overload that takes a default. The node's own value has typed getters and setters, and each
/// setter returns a value of its own type.
/// </summary>
internal interface IConfigNode

{
	string GetName();

	string GetValue();

	string GetPath();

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

	string GetStringValue();

	int GetIntValue();

	float GetFloatValue();

	bool GetBoolValue();

	long GetLongValue();

	string SetStringValue(string value);

	int SetIntValue(int value);

	long SetLongValue(long value);

	float SetFloatValue(float value);

	bool SetBoolValue(bool value);

	string GetString(string key, string defaultValue);

	int GetInt(string key, int defaultValue);

	long GetLong(string key, long defaultValue);

	float GetFloat(string key, float defaultValue);

	bool GetBool(string key, bool defaultValue);

}
