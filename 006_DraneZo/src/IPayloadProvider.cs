/// <summary>
/// Contract that supplies a payload as a byte array.
/// </summary>
internal interface IPayloadProvider
{
    byte[] GetPayload();
}
