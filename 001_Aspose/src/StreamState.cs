internal sealed partial class StreamState : ICompressionChannel
{
    private readonly byte[] block;
    private byte[] input;
    private byte[] output;
    private ulong word0;
    private ulong word1;
    private ulong word2;
    private ulong word3;
    private ulong word4;
    private ulong word5;
    private ulong word6;
    private ulong word7;
    private ulong word8;
    private StepKind step;
    private int position;

    public StreamState()
    {
        // Only the 32-byte block is allocated here: input and output start null, the nine words
        // start at zero and position starts at 0.
        this.block = new byte[32];
    }
}
