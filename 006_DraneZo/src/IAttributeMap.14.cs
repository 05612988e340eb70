/// <summary>
/// Reads and writes a tree of keyed values: WithChild and WithFlag step to a nested map,
/// GetChildren lists nested maps, and GetKeys lists keys. Read methods come in three forms: by key,
/// with no argument, and with a default value in place of a key. Each Set method pairs a key with a
/// default and returns the same type.
/// </summary>
internal interface IAttributeMap
{
    string ReadId();
    string ReadTitle();
    string ReadLabel();
    IAttributeMap WithChild(string name);
    IAttributeMap WithFlag(string name, bool create);
    IAttributeMap[] GetChildren();
    IAttributeMap[] GetChildren(string name);
    string[] GetKeys();
    string GetString(string key);
    int ReadInt(string key);
    long ReadLong(string key);
    float ReadFloat(string key);
    bool ReadBool(string key);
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
    string SetString(string key, string defaultValue);
    int SetInt(string key, int defaultValue);
    long SetLong(string key, long defaultValue);
    float SetFloat(string key, float defaultValue);
    bool SetBool(string key, bool defaultValue);
}
