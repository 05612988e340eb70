/*
 * Declares a tree of configuration nodes: each has a key, a value and a path, and exposes its keys
 * and its children, which are found by name, with an overload that can create a missing child.
 * Typed access covers string, int, long, float and bool. The GetXOrDefault methods take a child
 * name, while the ReadX methods take none, so they apply to the node itself. Each family has a
 * second overload that takes an explicit default value.
 */
using DraneZo;

internal interface IConfigNode
{
    string GetKey();
    string GetValue();
    string GetPath();
    IConfigNode GetChild(string name);
    IConfigNode GetChild(string name, bool create);
    IConfigNode[] GetChildren();
    IConfigNode[] GetChildren(string name);
    string[] GetKeys();
    string GetStringOrDefault(string name);
    int GetIntOrDefault(string name);
    long GetLongOrDefault(string name);
    float GetFloatOrDefault(string name);
    bool GetBoolOrDefault(string name);
    string ReadString();
    int ReadInt();
    float ReadFloat();
    bool ReadBool();
    long ReadLong();
    string ReadString(string defaultValue);
    int ReadInt(int defaultValue);
    long ReadLong(long defaultValue);
    float ReadFloat(float defaultValue);
    bool ReadBool(bool defaultValue);
    string GetStringOrDefault(string name, string defaultValue);
    int GetIntOrDefault(string name, int defaultValue);
    long GetLongOrDefault(string name, long defaultValue);
    float GetFloatOrDefault(string name, float defaultValue);
    bool GetBoolOrDefault(string name, bool defaultValue);
}
