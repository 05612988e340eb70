/// <summary>
/// Models a configuration tree in which each node has a name, value and path and finds children by
/// name, with GetChildOrCreate taking a flag that allows creation. Get methods read a typed value
/// stored under a key, while Read methods convert the node's own value. Each Or variant takes a
/// fallback value as its last parameter, and the typed forms cover string, int, long, float and
/// bool.
/// </summary>
interface IConfigNode
{
    string GetName();
    string GetValue();
    string GetPath();
    IConfigNode GetChild(string name);
    IConfigNode GetChildOrCreate(string name, bool create);
    IConfigNode[] GetChildren();
    IConfigNode[] GetChildrenNamed(string name);
    string[] GetKeys();
    string GetString(string key);
    int GetInt(string key);
    long GetLong(string key);
    float GetFloat(string key);
    bool GetBool(string key);
    string ReadString();
    int ReadInt();
    float ReadFloat();
    bool ReadBool();
    long ReadLong();
    string ReadStringOr(string defaultValue);
    int ReadIntOr(int defaultValue);
    long ReadLongOr(long defaultValue);
    float ReadFloatOr(float defaultValue);
    bool ReadBoolOr(bool defaultValue);
    string GetStringOr(string key, string defaultValue);
    int GetIntOr(string key, int defaultValue);
    long GetLongOr(string key, long defaultValue);
    float GetFloatOr(string key, float defaultValue);
    bool GetBoolOr(string key, bool defaultValue);
}
