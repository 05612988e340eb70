/// <summary>
/// 由两个块流组合而成，结果为两者输出的连接。
/// </summary>
internal sealed class CompositeHash : IBlockStream2
{
    /// <summary>
    /// Context stays null when the object is built from a KeyCombiner alone, and ReadAll then skips
    /// the HMAC pad step.
    /// </summary>
    protected readonly ReadContext Context;

    protected readonly KeyCombiner Provider;

    /// <summary>
    /// 第一个流
    /// </summary>
    protected readonly IBlockStream2 FirstHash;

    /// <summary>
    /// 第二个流
    /// </summary>
    protected readonly IBlockStream2 SecondHash;

    /// <summary>
    /// 内部构造。
    /// </summary>
    internal CompositeHash(ReadContext c, IBlockStream2 e, IBlockStream2 g)
    {
        this.Context = c;
        this.Provider = c.mub();
        this.FirstHash = e;
        this.SecondHash = g;
    }

    /// <summary>
    /// 构造。
    /// </summary>
    public CompositeHash(KeyCombiner c)
    {
        this.Provider = c;
        // The component streams come from lmt with arguments 1 and 2, and this order fixes which
        // result comes first in ReadAll.
        this.FirstHash = c.lmt(1);
        this.SecondHash = c.lmt(2);
    }

    /// <summary>
    /// 复制构造。
    /// </summary>
    public CompositeHash(CompositeHash c)
    {
        this.Context = c.Context;
        this.Provider = c.Provider;
        // The copy asks each component for Next() rather than reusing the same stream references.
        this.FirstHash = c.FirstHash.Next();
        this.SecondHash = c.SecondHash.Next();
    }

    /// <summary>
    /// 将数据写入两个流。
    /// </summary>
    public void Write(byte[] c, int e, int g)
    {
        // Both streams receive the same byte range, the first stream before the second.
        this.FirstHash.Write(c, e, g);
        this.SecondHash.Write(c, e, g);
    }

    /// <summary>
    /// 返回两个流结果的连接。
    /// </summary>
    /// <returns></returns>
    public byte[] ReadAll()
    {
        // The pad step runs only with a context for which bhlu returns true, and it happens before
        // either stream is read.
        if (null != this.Context && BinaryHelper3.bhlu(this.Context))
        {
            HmacUtil.ComputeHmacPads(this.Context, this.FirstHash, this.SecondHash);
        }

        // The result is the first stream's bytes followed by the second's, joined by acrt.
        return ArrayCopier.acrt(FirstHash.ReadAll(), SecondHash.ReadAll());
    }

    /// <summary>
    /// 克隆函数。
    /// </summary>
    /// <returns></returns>
    public IBlockStream2 Next()
    {
        return (new CompositeHash(this));
    }

    /// <summary>
    /// 重置两个流。
    /// </summary>
    public void Rewind()
    {
        this.FirstHash.Rewind();
        this.SecondHash.Rewind();
    }
}
