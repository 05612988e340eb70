/// <summary>
/// Abstract base for reading a byte chunk of a given length.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ExtensionKind((ElementKind)3)]
internal abstract class BinaryChunkReader
{
    public abstract byte[] ReadChunk(cjl reader, uint length);
}
