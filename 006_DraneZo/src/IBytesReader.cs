/// <summary>
/// Reads the contents of a ResourcePath and returns them as a byte array.
/// </summary>
internal interface IBytesReader
{
    byte[] ReadBytes(ResourcePath path);
}
