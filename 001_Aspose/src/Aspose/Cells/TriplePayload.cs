/*
 * Keeps three byte blocks for a ContainerElement built with true and a CipherSuite. Each block
 * passes through ArrayCopier.acrp when it is stored and again when it is read.
 * GetConcatenatedBlocks hands all three blocks, in first, second, third order, to
 * ArrayCopier.acro.
 */
namespace Aspose.Cells;

internal sealed class TriplePayload : ContainerElement
{
    internal readonly byte[] firstBlock;
    internal readonly byte[] secondBlock;
    internal readonly byte[] thirdBlock;
    public TriplePayload(CipherSuite c, byte[] e, byte[] g, byte[] i)
        : base(true, c)
    {
        firstBlock = ArrayCopier.acrp(e);
        secondBlock = ArrayCopier.acrp(g);
        thirdBlock = ArrayCopier.acrp(i);
    }
    public byte[] GetConcatenatedBlocks()
    {
        return ArrayCopier.acro(new byte[][] { firstBlock, secondBlock, thirdBlock });
    }
    public byte[] GetFirstBlock()
    {
        return ArrayCopier.acrp(firstBlock);
    }
    public byte[] GetSecondBlock()
    {
        return ArrayCopier.acrp(secondBlock);
    }
    public byte[] GetThirdBlock()
    {
        return ArrayCopier.acrp(thirdBlock);
    }
}
