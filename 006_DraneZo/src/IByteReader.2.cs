/// <summary>
/// Stream source that can return its entire contents as one byte array.
/// </summary>
internal interface IByteReader : IStreamSource4
{
    byte[] ReadAllBytes();
}
