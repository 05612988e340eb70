/*
 * Pairs a BlockSource with the key and fullRead setting kept by ContextBase2, and hands that same
 * source back from GetSession.
 */
using System;

internal class ContextWrapper : ContextBase2
{
    private readonly BlockSource source;

    [Obsolete("WIll be removed")]
    public ContextWrapper(BlockSource source)
    {
        this.source = source;
    }

    /// <summary>
    /// Chains to the three-argument constructor with fullRead set to false.
    /// </summary>
    internal ContextWrapper(BlockSource source, BlockKey key) : this(source, key, false) { }

    internal ContextWrapper(BlockSource source, BlockKey key, bool fullRead)
        : base(key, fullRead)
    {
        this.source = source;
    }

    public BlockSource GetSession()
    {
        return source;
    }
}
