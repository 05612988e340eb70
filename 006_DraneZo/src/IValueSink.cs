/// <summary>
/// Accepts one object value.
/// </summary>
internal interface IValueSink
{
void Accept(object value);
}
