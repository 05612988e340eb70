/// <summary>
/// Reports enabled and hidden flags, an IPropertyMap and a nullable integer limit.
/// </summary>
internal interface IOptionsProvider
{
	bool IsEnabled();

	bool IsHidden();

	IPropertyMap GetProperties();

	int? GetLimit();
}
