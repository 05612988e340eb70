/// <summary>
/// Name-and-index member access: get, set and invoke members, with number variants using double.
/// Most calls take a throwOnMissing flag, three an isGetter flag, and ListProperties takes an
/// ElementList3 of string names.
/// </summary>
internal interface IPropertyAccessor
{
object InvokeMember(string name, int index, bool isGetter, bool throwOnMissing);
double GetNumber(string name, int index, bool throwOnMissing);
object SetField(string name, int index, object value);
double SetNumber(string name, int index, double value);
double SetNumberField(string name, int index, double value, bool throwOnMissing);
object SetFieldValue(string name, int index, object value, bool throwOnMissing);
object GetField(string name, int index, bool isGetter, bool throwOnMissing, bool allowPrototype);
double GetNumberField(string name, int index, bool isGetter, bool throwOnMissing);
object InvokeMethod(string name, int index, object[] arguments);
void ListProperties(ElementList3<string> names);
}
