using System.Runtime.CompilerServices;

internal abstract class ByteBuffer2 : IDigestSource
{
    /// <summary>
    /// Size and Digest satisfy IDigestSource, so every subclass must override both.
    /// </summary>
    public abstract int Size();

    public abstract byte[] Digest();

    public abstract string ReadString(int index);

    public abstract void WriteString(string value);

    public abstract void Insert(string value, int index);

    public abstract void Remove(int index);

    /// <summary>
    /// This indexer compiles to a property named Strings and must be overridden along with the
    /// explicit methods.
    /// </summary>
    [IndexerName("Strings")]
    public abstract string this[int index]
    {
        get;
        set;
    }
}
