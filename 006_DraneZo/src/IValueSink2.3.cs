/// <summary>
/// Sink that accepts object values, one per call.
/// </summary>
internal interface IValueSink2
{
    void Accept(object value);
}
