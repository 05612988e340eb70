/// <summary>
/// Reads named values, each also located by an int index, as objects or doubles. Variants add a
/// required flag, a default value, a strict flag, an allowNull flag, or an array of allowed values.
/// Configure supplies exu settings.
/// </summary>
internal interface IValueReader2 {
    object ReadObject(string name, int index, bool required, bool strict);
    double ReadNumber(string name, int index, bool required);
    object ReadOrDefault(string name, int index, object defaultValue);
    double ReadDouble(string name, int index, double defaultValue);
    double ReadDoubleFlagged(string name, int index, double defaultValue, bool strict);
    object ReadObjectFlagged(string name, int index, object defaultValue, bool strict);
    object ReadFlags(string name, int index, bool required, bool strict, bool allowNull);
    double ReadNumberFlagged(string name, int index, bool required, bool strict);
    object ReadArray(string name, int index, object[] allowedValues);
    void Configure(exu<string> settings);
}
