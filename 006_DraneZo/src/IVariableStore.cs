/// <summary>
/// Typed lookups keyed by a string name and an int. The OrDefault overloads take a fallback value,
/// CallObjects passes an object array, and Register accepts a vug&lt;string&gt;.
/// </summary>
interface IVariableStore
{
    object GetBool(string p0, int p1, bool p2, bool p3);
    double GetDouble(string p0, int p1, bool p2);
    object GetObject(string p0, int p1, object p2);
    double GetDoubleOrDefault(string p0, int p1, double p2);
    double GetDoubleOrDefault(string p0, int p1, double p2, bool p3);
    object GetObjectOrDefault(string p0, int p1, object p2, bool p3);
    object GetFlag(string p0, int p1, bool p2, bool p3, bool p4);
    double GetDoubleFlag(string p0, int p1, bool p2, bool p3);
    object CallObjects(string p0, int p1, object[] p2);
    void Register(vug<string> p0);
}
