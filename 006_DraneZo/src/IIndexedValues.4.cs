/*
 * Lookups keyed by a name and an index that return objects or doubles. Variants add a required
 * flag, an inherit flag or a caller-supplied default, and SetNames supplies the name list.
 */
using DraneZo;

internal interface IIndexedValues
{
    object GetFlagValue(string name, int index, bool required, bool inherit);

    double GetNumber(string name, int index, bool required);

    object GetObject(string name, int index, object defaultValue);

    double GetDouble(string name, int index, double defaultValue);

    double GetDoubleOrDefault(string name, int index, double defaultValue, bool inherit);

    object GetObjectOrDefault(string name, int index, object defaultValue, bool inherit);

    /// <summary>
    /// The only lookup that also takes a resolve flag.
    /// </summary>
    object GetOptionValue(string name, int index, bool required, bool inherit, bool resolve);

    double GetDoubleValue(string name, int index, bool required, bool inherit);

    object GetObjects(string name, int index, object[] defaultValues);

    void SetNames(INameList<string> names);
}
