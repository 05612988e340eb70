/// <summary>
/// Tree node for namespaced configuration data, identified by namespace, prefix and local name.
/// Children are reached singly by name, as a whole array, or as an array filtered by name;
/// GetChildOrDefault adds a create flag. Attributes and the node's own text can be read or written
/// as string, int, long, float or bool, and each setter returns a value of the type it sets.
/// </summary>
internal interface IConfigNode {
    string GetNamespace();
    string GetPrefix();
    string GetLocalName();
    IConfigNode GetChild(string name);
    IConfigNode GetChildOrDefault(string name, bool create);
    IConfigNode[] GetChildren();
    IConfigNode[] GetChildren(string name);
    string[] GetAttributeNames();
    string GetAttribute(string name);
    int GetIntAttribute(string name);
    long GetLongAttribute(string name);
    float GetFloatAttribute(string name);
    bool GetBoolAttribute(string name);
    string GetText();
    int GetInt();
    float GetFloat();
    bool GetBool();
    long GetLong();
    string SetText(string value);
    int SetInt(int value);
    long SetLong(long value);
    float SetFloat(float value);
    bool SetBool(bool value);
    string SetAttribute(string name, string value);
    int SetIntAttribute(string name, int value);
    long SetLongAttribute(string name, long value);
    float SetFloatAttribute(string name, float value);
    bool SetBoolAttribute(string name, bool value);
}
