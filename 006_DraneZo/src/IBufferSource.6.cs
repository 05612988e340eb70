/// <summary>
/// Readable source that can also return its contents as a byte array.
/// </summary>
internal interface IBufferSource : IReadableSource
{
    byte[] GetValue();
}
