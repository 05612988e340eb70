/// <summary>
/// Tree of named string values. Each node gives its text, raw form and name, and reaches child
/// nodes by name, with an overload that takes a create flag. Typed getters look a value up by name
/// as a string, int, long, float or bool, each with an overload that takes a fallback default. Read
/// methods read a value as one of the same types, and Write methods take a value and return one of
/// the same type.
/// </summary>
internal interface IStringValue
{
    string GetText();
    string GetRaw();
    string GetName();
    IStringValue GetChild(string name);
    IStringValue GetChild(string name, bool create);
    IStringValue[] GetChildren();
    IStringValue[] GetChildren(string name);
    string[] GetNames();
    string GetString(string name);
    int GetInt(string name);
    long GetLong(string name);
    float GetFloat(string name);
    bool GetBool(string name);
    string ReadString();
    int ReadInt();
    float ReadFloat();
    bool ReadBool();
    long ReadLong();
    string WriteString(string value);
    int WriteInt(int value);
    long WriteLong(long value);
    float WriteFloat(float value);
    bool WriteBool(bool value);
    string GetString(string name, string defaultValue);
    int GetInt(string name, int defaultValue);
    long GetLong(string name, long defaultValue);
    float GetFloat(string name, float defaultValue);
    bool GetBool(string name, bool defaultValue);
}
