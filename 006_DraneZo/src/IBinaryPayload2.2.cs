/// <summary>
/// Extends IStreamSource2 with access to the payload as a byte array.
/// </summary>
internal interface IBinaryPayload2 : IStreamSource2
{
    byte[] GetPayloadBytes();
}
