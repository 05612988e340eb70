/// <summary>
/// Sealed box holding one public object reference in Payload.
/// </summary>
internal sealed class ObjectHolder
{
    public object Payload;
}
