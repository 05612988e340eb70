/// <summary>
/// Reads script values by name and index as booleans, numbers, doubles, objects or flags. Each
/// getter also takes a required flag, a default value, or both, and some add convert or allow-null
/// switches. InvokeValue calls a value with an argument array, and SetValues supplies a
/// jmt&lt;string&gt;.
/// </summary>
internal interface IScriptValueAccessor
{
  object GetBoolValue(string name, int index, bool required, bool convert);

  double GetNumberValue(string name, int index, bool required);

  object GetObjectValue(string name, int index, object defaultValue);

  double GetDoubleValue(string name, int index, double defaultValue);

  double GetDoubleValueOrDefault(string name, int index, double defaultValue, bool required);

  object GetObjectValueOrDefault(string name, int index, object defaultValue, bool required);

  object GetFlagValue(string name, int index, bool required, bool convert, bool allowNull);

  double GetNumberValueOrDefault(string name, int index, bool required, bool convert);

  object InvokeValue(string name, int index, object[] arguments);

  void SetValues(jmt<string> values);
}
