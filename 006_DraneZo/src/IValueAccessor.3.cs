/// <summary>
/// Gets and sets object values by key, with a converter that can be replaced.
/// </summary>
internal interface IValueAccessor
{
	object GetValue(object key);
	void SetValue(object key, object value);
	IContextProvider GetConverter();
	void SetConverter(IContextProvider value);
}
