internal sealed partial class ParameterizedSession : ReaderBase
{
    private jb engine;
    private readonly int inputBlockSize;
    private readonly int outputBlockSize;

    public ParameterizedSession(bool forEncryption, ValuePair parameters)
    {
        engine = new jb();
        // The engine is initialised with the direction and parameters before its parameterless bed
        // and bee calls supply the block sizes.
        engine.bed(forEncryption, parameters);
        inputBlockSize = engine.bed();
        outputBlockSize = engine.bee();
    }
}
