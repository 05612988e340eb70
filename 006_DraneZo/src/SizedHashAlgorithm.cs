/// <summary>
/// Adapts a digest engine to HashAlgorithm: the constructor's size sets HashSizeValue and sizes the
/// engine, HashCore streams bytes into it, HashFinal commits and returns the output, and Initialize
/// rebuilds the engine from HashSizeValue so the instance can be reused.
/// </summary>
internal abstract class SizedHashAlgorithm : System.Security.Cryptography.HashAlgorithm
{
    private AppleDigestEngine engine;
    protected SizedHashAlgorithm(int stateLength)
    {
        HashSizeValue = stateLength;
        engine = new AppleDigestEngine(stateLength, stateLength * 2, 24);
    }
    protected override void HashCore(byte[] array, int ibStart, int cbSize)
    {
        engine.ApplyBytes(array, ibStart, cbSize);
    }
    protected override byte[] HashFinal()
    {
        engine.Commit(2, 2);
        return engine.AppendTo();
    }

    public override void Initialize()
    {
        engine = new AppleDigestEngine(HashSizeValue, HashSizeValue * 2, 24);
    }
}
