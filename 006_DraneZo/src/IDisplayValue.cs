/// <summary>
/// Contract that reads and replaces a render context, and the setter also returns one.
/// </summary>
internal interface IDisplayValue
{
	IRenderContext GetValue();

	IRenderContext SetValue(IRenderContext value);
}
