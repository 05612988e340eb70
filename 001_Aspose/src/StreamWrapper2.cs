/// <summary>
/// Pairs a compression engine with an ewf stream built over the inner stream, which receives that
/// engine for two arguments. ReadAt and WriteAt pass the block straight to the engine's Apply and
/// Skip.
/// </summary>
internal sealed class StreamWrapper2 : IRandomAccess {
    private readonly ICompressionEngine engine;

    private readonly ewf wrappedStream;

    public StreamWrapper2(ICompressionEngine thisComputerOwner, System.IO.Stream innerStream) {
        this.engine = thisComputerOwner;
        this.wrappedStream = new ewf(innerStream, thisComputerOwner, thisComputerOwner);
    }

    public int ReadAt(int block) {
        return this.engine.Apply(block);
    }

    public int WriteAt(int block) {
        return this.engine.Skip(block);
    }

    public System.IO.Stream Stream {
        get {
            return this.wrappedStream;
        }
    }
}
