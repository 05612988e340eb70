/// <summary>
/// An IStreamSource2 that can also return its content as one byte array.
/// </summary>
internal interface IBinaryPayload2 : IStreamSource2
{
    byte[] GetBytes();
}
