/*
 * Hash state of five 64-bit words with an 8-byte buffer. The constructor sets 12 rounds for
 * Standard mode and 8 for Reduced, then calls Flush.
 */
using System;

internal sealed partial class StreamHasher : IByteStream
{
    private readonly HashMode mode;
    private readonly int rounds;
    private ulong state0;
    private ulong state1;
    private ulong state2;
    private ulong state3;
    private ulong state4;
    private int bufferLength;
    private readonly byte[] buffer = new byte[8];

    public StreamHasher(HashMode mode)
    {
        this.mode = mode;
        switch (mode)
        {
            case HashMode.Standard:
                this.rounds = 12;
                break;
            case HashMode.Reduced:
                this.rounds = 8;
                break;
            // Any other HashMode value, including an undefined integer cast to the enum, throws
            // ArgumentException.
            default:
                throw new ArgumentException(StringTable.xjd(-301825676));
        }

        this.Flush();
    }
}
