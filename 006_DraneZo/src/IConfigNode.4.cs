/// <summary>
/// Tree of configuration nodes addressed by path: each node gives its name, path and text, its
/// child nodes and keys, and typed string, int, long, float or bool reads, either of itself through
/// the As methods or of a path through the Get methods, each with an overload that takes a default.
/// </summary>
internal interface IConfigNode
{
    string GetName();
    string GetPath();
    string GetText();
    IConfigNode GetChild(string path);
    IConfigNode GetChild(string p0, bool p1);
    IConfigNode[] GetChildren();
    IConfigNode[] GetChildren(string path);
    string[] GetKeys();
    string GetString(string path);
    int GetInt(string path);
    long GetLong(string path);
    float GetFloat(string path);
    bool GetBool(string path);
    string AsString();
    int AsInt();
    float AsFloat();
    bool AsBool();
    long AsLong();
    string AsString(string def);
    int AsInt(int def);
    long AsLong(long def);
    float AsFloat(float def);
    bool AsBool(bool def);
    string GetString(string path, string def);
    int GetInt(string path, int def);
    long GetLong(string path, long def);
    float GetFloat(string path, float def);
    bool GetBool(string path, bool def);
}
