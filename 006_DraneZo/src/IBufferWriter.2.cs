/// <summary>
/// A reader loader that can also write a byte array as a block at an int index.
/// </summary>
internal interface IBufferWriter : IReaderLoader
{
    void WriteBlock(int index, byte[] data);
}
