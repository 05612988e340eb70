/// <summary>
/// Reads a tree of named nodes that carry attributes. Each accessor gives its own name, text and
/// path, and it reaches child nodes by name. The two-argument GetChild also takes a create flag.
/// The typed getters come in two kinds: one kind reads a named attribute, and the other kind reads
/// the node's own value. Each typed getter has an overload that takes a default value.
/// </summary>
internal interface IAttributeAccessor
{
    string GetName();
    string GetText();
    string GetPath();
    IAttributeAccessor GetChild(string name);
    IAttributeAccessor GetChild(string name, bool create);
    IAttributeAccessor[] GetChildren();
    IAttributeAccessor[] GetChildren(string name);
    string[] GetAttributeNames();
    string GetString(string name);
    int GetInt(string name);
    long GetLong(string name);
    float GetFloat(string name);
    bool GetBool(string name);
    string GetStringValue();
    int GetIntValue();
    float GetFloatValue();
    bool GetBoolValue();
    long GetLongValue();
    string GetStringValue(string defaultValue);
    int GetIntValue(int defaultValue);
    long GetLongValue(long defaultValue);
    float GetFloatValue(float defaultValue);
    bool GetBoolValue(bool defaultValue);
    string GetString(string name, string defaultValue);
    int GetInt(string name, int defaultValue);
    long GetLong(string name, long defaultValue);
    float GetFloat(string name, float defaultValue);
    bool GetBool(string name, bool defaultValue);
}
