/// <summary>
/// Adapts a ScanState to IBlockTransform. The constructor sets it up with a direction and scope and
/// caches its block sizes. Each TransformBlock call reads a block into a PublicKey, transforms it
/// and writes it out, returning what WriteBlock returns.
/// </summary>
internal sealed class SymmetricTransform : IBlockTransform
{
    private ScanState state;

    private readonly int inputSize;

    private readonly int outputSize;

    public SymmetricTransform(bool forward, SelectorScope scope)
    {
        state = new ScanState();
        state.Initialize(forward, scope);
        inputSize = state.GetInputBlockSize();
        outputSize = state.GetOutputBlockSize();
    }

    public int InputSize => inputSize;

    public int OutputSize => outputSize;

    public int TransformBlock(byte[] input, int inputOffset, int inputCount, byte[] output, int outputOffset)
    {
        PublicKey source = state.ReadBlock(input, inputOffset, inputCount);
        PublicKey transformed = state.Transform(source);
        return state.WriteBlock(transformed, output, outputOffset);
    }
}
