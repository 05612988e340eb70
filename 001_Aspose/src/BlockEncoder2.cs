internal abstract partial class BlockEncoder2
{
    /// <summary>
    /// Set once by the private constructor from each nested subclass's fixed size.
    /// </summary>
    public int Width;
    public int Height;
    internal abstract void WriteBlock(byte[] data, ushort value);
    internal abstract void ReadBlock(byte[] data, ushort value);
    internal abstract void WriteBlock(byte[] data, int offset, int value);
    internal abstract void ReadBlock(byte[] data, int offset, int value);

    /// <summary>
    /// Private, so only the nested CompactBlock and WideBlock can derive from this class.
    /// </summary>
    private BlockEncoder2(int x, int y)
    {
        this.Width = x;
        this.Height = y;
    }
    internal sealed partial class CompactBlock : BlockEncoder2
    {
        private BlockEngine root;

        /// <summary>
        /// Fixed size 64 by 64; the engine is built from the default config.
        /// </summary>
        public CompactBlock() : base(64, 64)
        {
            root = new BlockEngine(ConfigSource.GetDefault());
        }
    }
    internal sealed partial class WideBlock : BlockEncoder2
    {
        private SizedDigest leftQuad;
        private SizedDigest rightQuad;

        /// <summary>
        /// Fixed size 168 by 136, with two digests sized 128 and 256.
        /// </summary>
        public WideBlock() : base(168, 136)
        {
            leftQuad = new SizedDigest(128);
            rightQuad = new SizedDigest(256);
        }
    }
}
