/// <summary>
/// Reads named, indexed properties either as objects or as doubles. The variants differ by their
/// strict and inherit flags, by taking a default value in the Or forms, and by a resolve flag in
/// GetFlagged. Invoke calls a named member with an argument array, and Register takes a
/// uth&lt;string&gt; of names.
/// </summary>
internal interface IPropertyAccessor
{
    object GetValue(string name, int index, bool strict, bool inherit);
    double GetDouble(string name, int index, bool strict);
    object GetValueOr(string name, int index, object defaultValue);
    double GetDoubleOr(string name, int index, double defaultValue);
    double GetDoubleOrStrict(string name, int index, double defaultValue, bool strict);
    object GetValueOrStrict(string name, int index, object defaultValue, bool strict);
    object GetFlagged(string name, int index, bool strict, bool inherit, bool resolve);
    double GetDoubleFlagged(string name, int index, bool strict, bool inherit);
    object Invoke(string name, int index, object[] arguments);
    void Register(uth<string> names);
}
