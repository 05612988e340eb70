/// <summary>
/// An IResourceReader that can also return its content as a byte array.
/// </summary>
internal interface IBinaryPayload : IResourceReader
{
    byte[] GetBytes();
}
