/// <summary>
/// Reads named options, identified by name and index, as objects or doubles. Different variants
/// require the option to exist, fall back to a default value, or pick from a supplied array. Extra
/// boolean flags ask for inheritance and, in one overload, resolution. CollectOptionNames fills a
/// caller-supplied list with option names.
/// </summary>
internal interface IOptionReader
{
  object GetObjectOption(string name, int index, bool required, bool inherit);
  double GetDoubleOption(string name, int index, bool required);
  object GetObjectOrDefault(string name, int index, object defaultValue);
  double GetDoubleOrDefault(string name, int index, double defaultValue);
  double GetDoubleWithFlag(string name, int index, double defaultValue, bool inherit);
  object GetObjectWithFlag(string name, int index, object defaultValue, bool inherit);
  object GetOptionWithFlags(string name, int index, bool required, bool inherit, bool resolve);
  double GetDoubleWithFlags(string name, int index, bool required, bool inherit);
  object GetObjectFromArray(string name, int index, object[] values);
  void CollectOptionNames(ItemList<string> names);
}
