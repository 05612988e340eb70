/// <summary>
/// Reads, writes and computes properties keyed by a name and an int index, with object and double
/// variants. Strict, inherited and computed flags are passed to the lookups. InvokeMethod calls a
/// member with an argument array, and RegisterKeys receives a string key collection.
/// </summary>
internal interface IPropertyAccessor
{
    object GetValue(string name, int index, bool strict, bool inherited);
    double GetNumber(string name, int index, bool strict);
    object SetValue(string name, int index, object value);
    double SetNumber(string name, int index, double value);
    double ComputeNumber(string name, int index, double value, bool strict);
    object ComputeValue(string name, int index, object value, bool strict);
    object ResolveValue(string name, int index, bool strict, bool inherited, bool computed);
    double ResolveNumber(string name, int index, bool strict, bool inherited);
    object InvokeMethod(string name, int index, object[] arguments);
    void RegisterKeys(KeyCollection<string> keys);
}
