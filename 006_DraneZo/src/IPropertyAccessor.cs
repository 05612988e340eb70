/// <summary>
/// Declares lookups keyed by a method string and a start index that return an object or a double.
/// Variants add a default value, a case-sensitivity flag or extra boolean flags, Invoke passes an
/// object array, and SetHandler takes a DynamicArray of names.
/// </summary>
internal interface IPropertyAccessor
{
	object GetValueOrDefault(string method, int startIndex, bool flags, bool caseSensitive);
	double GetNumber(string method, int startIndex, bool caseSensitive);
	object GetObject(string method, int startIndex, object value);
	double GetDouble(string method, int startIndex, double value);
	double GetDoubleWithFlag(string method, int startIndex, double value, bool caseSensitive);
	object GetObjectWithFlag(string method, int startIndex, object value, bool caseSensitive);
	object GetFlags(string method, int startIndex, bool endIndex, bool caseSensitive, bool returnsValue);
	double GetNumberWithFlags(string method, int startIndex, bool endIndex, bool caseSensitive);
	object Invoke(string method, int startIndex, object[] endIndex);
	void SetHandler(DynamicArray<string> names);
}
