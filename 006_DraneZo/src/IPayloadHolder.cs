/// <summary>
/// Returns its payload as an object, but sets it from an IValueSink.
/// </summary>
internal interface IPayloadHolder
{
    object GetPayload();
    void SetPayload(IValueSink sink);
}
