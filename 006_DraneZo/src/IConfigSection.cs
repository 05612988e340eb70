/// <summary>
/// Reads a tree of sections, each with a name, key and value, child sections by name, and its own
/// or a named entry's content as string, int, long, float or bool.
/// </summary>
internal interface IConfigSection
{
    string GetName();

    string GetValue();

    string GetKey();

    IConfigSection GetChild(string arg0);

    IConfigSection GetChild(string arg0, bool arg1);

    IConfigSection[] GetChildren();

    IConfigSection[] GetChildren(string arg0);

    string[] GetValues();

    string GetString(string arg0);

    int GetInt(string arg0);

    long GetLong(string arg0);

    float GetFloat(string arg0);

    bool GetBool(string arg0);

    string AsString();

    int AsInt();

    float AsFloat();

    bool AsBool();

    long AsLong();

    /// <summary>
    /// These overloads, and the two-argument Get overloads below, each take one extra argument of
    /// the type they return.
    /// </summary>
    string AsString(string arg0);

    int AsInt(int arg0);

    long AsLong(long arg0);

    float AsFloat(float arg0);

    bool AsBool(bool arg0);

    string GetString(string arg0, string arg1);

    int GetInt(string arg0, int arg1);

    long GetLong(string arg0, long arg1);

    float GetFloat(string arg0, float arg1);

    bool GetBool(string arg0, bool arg1);
}
