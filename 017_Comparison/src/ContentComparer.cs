/*
 * Creates a te instance and calls cny with the direction flag and parameters. It then stores the
 * results of cny() and cnz() as readonly block and output sizes, read only after that first call
 * has been made.
 */
using ZenbeMex;
using GalnoRas.Comparison.Options;
using GalnoRas.Comparison.Result;
internal sealed class ContentComparer : ICipherTransform
{
    private te engine;
    private readonly int blockSize;
    private readonly int outputSize;
    public ContentComparer(bool forEncryption, yu parameters)
    {
        this.engine = new te();
        this.engine.cny(forEncryption, parameters);
        this.blockSize = engine.cny();
        this.outputSize = engine.cnz();
    }
}
