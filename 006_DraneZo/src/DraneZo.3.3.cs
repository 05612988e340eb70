/// <summary>
/// Declares plain data holders and interfaces with no logic of their own: integer pairs and edge
/// rectangles, a long interval, paired weak references with a target, a timestamped byte block, and
/// contracts for block transforms, byte cursors, named data sources, blobs and single-byte reading.
/// </summary>
internal struct IntPair
{
    public int First;
    public int Second;
}

internal sealed class ReferenceHolder
{
    public WeakPair Reference;
}

internal struct IntQuad
{
    public int Left;
    public int Top;
    public int Right;
    public int Bottom;
}

/// <summary>
/// The two WeakReference fields do not keep their objects alive, so either may be collected and
/// must be checked before use, while Target is an ordinary strong reference.
/// </summary>
internal sealed class WeakPair
{
    public System.WeakReference FirstReference;
    public System.WeakReference SecondReference;
    public CacheTarget Target;
}

internal interface ICryptoTransformer
{
    int GetInputBlockSize();
    int GetOutputBlockSize();
    int TransformBlockWithRng(byte[] input, int inputOffset, int inputCount, byte[] output, int outputOffset, System.Security.Cryptography.RandomNumberGenerator random);
}

internal interface ICursor : System.IDisposable
{
    int GetPosition();
    void GetByteAt(int index, out byte value);
    void UpdateByteAt(int index, ref byte value);
    void Reset();
    ICursor Clone();
}

internal interface IDataSource2
{
    void Flush();
    string GetName();
    int ReadInto(byte[] buffer, int count);
    int Read(byte[] buffer);
}

internal interface IBlob
{
    int GetCount();
    byte[] GetBytes();
    long GetLength();
}

internal struct IntervalLong
{
    public long StartOffset;
    public long EndOffset;
}

internal abstract class ByteSource
{
    public abstract byte ReadByte();
}

internal sealed class CachedBlock
{
    public byte[] Data;
    public int Offset;
    public int Length;
    public System.DateTime Timestamp;
}
