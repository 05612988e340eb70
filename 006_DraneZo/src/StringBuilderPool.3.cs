/// <summary>
/// Shares reusable StringBuilder instances through one static ObjectPool. Rent takes a builder from
/// the pool and wraps it, together with the pool, in a PooledBuilder. Disposing that wrapper clears
/// the builder and returns it, so a builder should not be used after its wrapper is disposed.
/// </summary>
internal static class StringBuilderPool
{
    private static readonly ObjectPool<System.Text.StringBuilder> pool;
    static StringBuilderPool()
    {
        pool=new ObjectPool<System.Text.StringBuilder>(new ObjectPool<System.Text.StringBuilder>.Factory(()=>
        {
            return new System.Text.StringBuilder();
        }
        ));
    }
    public static StringBuilderPool.PooledBuilder Rent()
    {
        return new StringBuilderPool.PooledBuilder(pool.Take(),pool);
    }
    internal struct PooledBuilder : System.IDisposable
    {
        public readonly System.Text.StringBuilder Builder;
        private readonly ObjectPool<System.Text.StringBuilder> owner;
        public PooledBuilder(System.Text.StringBuilder builder,ObjectPool<System.Text.StringBuilder> owner)
        {
            Builder=builder;
            this.owner=owner;
        }
        public int GetLength()
        {
            return Builder.Length;
        }
        public override string ToString()
        {
            return Builder.ToString();
        }
        public void Dispose()
        {
            System.Text.StringBuilder builder=Builder;
            // Builders whose capacity grew past 1024 are not returned to the pool, so oversized
            // buffers are left to garbage collection and do not stay pooled.
            if(builder.Capacity<=1024)
            {
                builder.Clear();
                owner.Return(builder);
            }
        }
    }
}
