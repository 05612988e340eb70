/// <summary>
/// Read-only view of a named configuration node, with its prefix, text, child nodes and attributes.
/// It gives typed reads of its own value and of attribute values as string, int, long, float or
/// bool.
/// </summary>
internal interface IConfigNode
{
    string GetName();
    string GetText();
    string GetPrefix();
    IConfigNode GetChild(string p0);
    /// <summary>
    /// Child lookup like GetChild, but with an extra bool whose effect is left to each
    /// implementation.
    /// </summary>
    IConfigNode GetChildStrict(string p0, bool p1);
    IConfigNode[] GetChildren();
    IConfigNode[] GetChildren(string p0);
    string[] GetAttributeNames();
    string GetAttribute(string p0);
    int GetAttributeInt(string p0);
    long GetAttributeLong(string p0);
    float GetAttributeFloat(string p0);
    bool GetAttributeBool(string p0);
    string GetString();
    int GetInt();
    float GetFloat();
    bool GetBool();
    long GetLong();
    /// <summary>
    /// Or variants take a fallback value in place of the plain getter's result; when the fallback
    /// is used is up to the implementation.
    /// </summary>
    string GetStringOr(string p0);
    int GetIntOr(int p0);
    long GetLongOr(long p0);
    float GetFloatOr(float p0);
    bool GetBoolOr(bool p0);
    /// <summary>
    /// Attribute Or variants take the attribute name first and the fallback second.
    /// </summary>
    string GetAttributeOr(string p0, string p1);
    int GetAttributeIntOr(string p0, int p1);
    long GetAttributeLongOr(string p0, long p1);
    float GetAttributeFloatOr(string p0, float p1);
    bool GetAttributeBoolOr(string p0, bool p1);
}
