/// <summary>
/// Holds a graphics state; the setter also returns a graphics state.
/// </summary>
internal interface IValueHolder4
{
	IGraphicsState3 GetValue();
	IGraphicsState3 SetValue(IGraphicsState3 value);
}
