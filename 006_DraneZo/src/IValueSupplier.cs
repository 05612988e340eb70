/// <summary>
/// Supplies one object value on demand through GetValue.
/// </summary>
internal interface IValueSupplier
{
	object GetValue();
}
