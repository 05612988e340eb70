/// <summary>
/// Reads parameters by name and position as objects or doubles. The overloads differ by required,
/// strict, default and conversion options, one limits values to an allowed array, and ReadNames
/// fills a list of names.
/// </summary>
internal interface IParameterReader
{
    object ReadObjectFlags(string name, int index, bool required, bool strict);
    double ReadDouble(string name, int index, bool required);
    object ReadObject(string name, int index, object defaultValue);
    double ReadDoubleDefault(string name, int index, double defaultValue);
    double ReadDoubleOptional(string name, int index, double defaultValue, bool strict);
    object ReadObjectOptional(string name, int index, object defaultValue, bool strict);
    object ReadObjectFlags(string name, int index, bool required, bool strict, bool convert);
    double ReadDoubleFlags(string name, int index, bool required, bool strict);
    object ReadObjectArray(string name, int index, object[] allowedValues);
    void ReadNames(TypedList<string> names);
}
