/// <summary>
/// Flush reads and stores a scaled block size using the context's clhh value; ReadCount returns
/// clhh divided by eight, so 20 gives 2.
/// </summary>
internal sealed class DataBlock5 : StreamReaderBase {

    private int blockSize;

    public override void Flush() {
        blockSize = ReaderStream.ReadScaled(GetStream(), GetContext().clhh());
    }

    public override int ReadCount() {
        return GetContext().clhh() / 8;
    }

    public int GetBlockSize() {
        return blockSize;
    }
}
