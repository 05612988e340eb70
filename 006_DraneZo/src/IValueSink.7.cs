/// <summary>
/// Accepts one object value per call through Write.
/// </summary>
internal interface IValueSink
{
	void Write(object value);
}
