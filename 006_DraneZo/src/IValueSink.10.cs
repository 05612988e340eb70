/// <summary>
/// Accepts one object value and returns nothing.
/// </summary>
internal interface IValueSink
{
    void SinkValue(object value);
}
