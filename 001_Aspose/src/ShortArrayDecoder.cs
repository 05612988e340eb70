internal abstract partial class ShortArrayDecoder
{
    /// <summary>
    /// Stores both values as given, with no checks; they stay fixed afterward.
    /// </summary>
    public ShortArrayDecoder(int c, int e)
    {
        this.BlockCount = c;
        this.BlockSize = e;
    }

    internal readonly int BlockCount;

    internal readonly int BlockSize;

    /// <summary>
    /// Each subclass decodes p0 into shorts using p1 and p2; the nested subclasses' constructors
    /// only forward c and e here.
    /// </summary>
    internal abstract short[] DecodeShorts(byte[] p0, int p1, int p2);

    internal sealed partial class ForwardDecoder : ShortArrayDecoder
    {
        internal ForwardDecoder(int c, int e) : base(c, e)
        {
        }
    }

    internal sealed partial class ReverseDecoder : ShortArrayDecoder
    {
        internal ReverseDecoder(int c, int e) : base(c, e)
        {
        }
    }
}
