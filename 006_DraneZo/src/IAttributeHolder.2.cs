/// <summary>
/// Per-member serialization metadata with an adjustable converter, order and scalar style, plus the
/// means to read or write that member on a given target.
/// </summary>
internal interface IAttributeHolder
{
	string GetName();

	bool IsRequired();

	System.Type GetValueType();

	System.Type GetConverterType();

	void SetConverterType(System.Type type);

	int GetOrder();

	void SetOrder(int order);

	ScalarStyle GetScalarStyle();

	void SetScalarStyle(ScalarStyle style);

	T GetAttribute<T>() where T : System.Attribute;

	IPropertyAccessor GetAccessor(object target);

	void SetValue(object target, object value);
}
