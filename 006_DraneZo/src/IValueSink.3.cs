/// <summary>
/// Contract that accepts any object value through Put.
/// </summary>
internal interface IValueSink
{
    void Put(object value);
}
