/// <summary>
/// Contract that returns a single untyped value.
/// </summary>
internal interface IValueProvider
{
	object GetValue();
}
