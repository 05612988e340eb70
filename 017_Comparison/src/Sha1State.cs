internal sealed partial class Sha1State
{
    private uint[] state;
    private long byteCount;
    private byte[] buffer;
    private int bufferLength;
    private uint[] workspace;
    private byte[] hash;
    /// <summary>
    /// Allocates a 5-word state, a 64-byte buffer and an 80-word workspace before calling Reset, so
    /// the arrays exist when Reset runs.
    /// </summary>
    public Sha1State()
    {
        this.state = new uint[5];
        this.buffer = new byte[64];
        this.workspace = new uint[80];
        this.Reset();
    }
}
