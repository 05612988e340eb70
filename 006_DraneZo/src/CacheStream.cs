/// <summary>
/// Adapts a CacheEntry2, which is itself a System.IO.Stream, to the StreamBase contract: each
/// override forwards to the wrapped entry, and equality, hashing and cloning all go through that
/// same entry. The public constructor builds a fresh entry, while Clone uses the private
/// constructor to wrap the entry's copy.
/// </summary>
internal sealed class CacheStream : StreamBase, IStreamSource2
{
    private CacheEntry2 entry;

    public CacheStream(Resolver resolver, int size, string name) : base(StringTable2.ezih(936610948), true)
    {
        this.entry = new CacheEntry2(resolver, size, name);
        // Only the public constructor sets aoei to 2; a clone made through the private constructor
        // keeps whatever value the base class gives it.
        this.aoei = 2;
    }

    private CacheStream(CacheEntry2 entry) : base(StringTable2.ezih(936610948), true)
    {
        this.entry = entry;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public System.IO.Stream __n6901eeb902925170fa4d9e54()
    {
        return this.entry;
    }

    public void __nb2c91551763031e83ca5ee56()
    {
        // Reads and discards one byte at a time through the overridden read method; the loop ends
        // only once the entry's G8GFwf8Qu9mCTHAEPKO returns true.
        while (!this.entry.G8GFwf8Qu9mCTHAEPKO())
        {
            this.__n8ef8709cacaafbdd1a7ff695();
        }
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override bool __n16e9ca8624dade561df3c4fc()
    {
        return this.entry.XqryUqhG47g2w5b5qer();
    }

    public override void __n05ca187a3f76ec0ec588f772()
    {
        this.entry.Close();
    }

    public override int __n8ef8709cacaafbdd1a7ff695()
    {
        return this.entry.ReadByte();
    }

    public override void __n24bf973734c82f790b05d2f0()
    {
        this.entry.Flush();
    }

    public override int GetHashCode()
    {
        return this.entry.GetHashCode();
    }

    public override bool Equals(object obj)
    {
        if (obj is CacheStream other)
        {
            // Equality follows the wrapped entries, which keeps it consistent with GetHashCode.
            return this.entry.Equals(other.entry);
        }
        return false;
    }

    public override object Clone()
    {
        // The entry's copy must be a CacheEntry2, or the cast throws InvalidCastException.
        return new CacheStream((CacheEntry2)this.entry.JpEMAXrMWqjexCSNXUBOMH());
    }

    public override FontSource2 __nc90c9b9279db01dba08a5b4e()
    {
        // Always throws, so callers cannot get a FontSource2 from this stream.
        throw new System.Exception(StringTable2.ezih(936610978));
    }
}
