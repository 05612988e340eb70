internal sealed class TransformAdapter : TransformBase
{
    private readonly ICipherEngine engine;

    public TransformAdapter(ICipherEngine engine)
    {
        this.engine = engine;
    }

    public override void Dispose()
    {
        engine.Reset();
    }

    public override bool CanReuseTransform()
    {
        return true;
    }

    public override int GetBlockSize()
    {
        return engine.GetBlockSize();
    }

    public override int Transform(byte[] input, int inputOffset, int inputCount, byte[] output, int outputOffset)
    {
        return engine.ProcessBlock(input, inputOffset, inputCount, output, outputOffset);
    }

    public override byte[] TransformFinalBlock(byte[] input, int inputOffset, int inputCount)
    {
        return engine.ProcessFinalBlock(input, inputOffset, inputCount);
    }
}
