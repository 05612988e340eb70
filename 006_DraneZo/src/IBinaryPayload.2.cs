/// <summary>
/// An IStreamSource that also exposes data as a byte array through GetBytes.
/// </summary>
internal interface IBinaryPayload : IStreamSource
{
    byte[] GetBytes();
}
