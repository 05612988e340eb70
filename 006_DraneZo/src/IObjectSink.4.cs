/// <summary>
/// Sink that receives arbitrary object values, one per call.
/// </summary>
internal interface IObjectSink
{
    void ReceiveObject(object value);
}
