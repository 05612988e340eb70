/// <summary>
/// Accepts posted messages as untyped objects through a single Post method.
/// </summary>
internal interface IMessageSink
{
    void Post(object value);
}
