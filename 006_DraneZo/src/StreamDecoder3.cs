using System;

/// <summary>
/// Decodes blocks of a compressed stream.
/// </summary>
internal sealed class StreamDecoder3
{
    /// <summary>
    /// The context
    /// </summary>
    private readonly EncoderContext context;
    /// <summary>
    /// The state
    /// </summary>
    private int state;
    /// <summary>
    /// The range
    /// </summary>
    private int range;
    /// <summary>
    /// The probabilities
    /// </summary>
    private int[] probabilities;
    /// <summary>
    /// The limit
    /// </summary>
    private int limit;


    /// <summary>
    /// Initializes a new instance of the <see cref="StreamDecoder3" /> class.
    /// </summary>
    /// <param name="bounds">The source.</param>
    /// <param name="startOffset">The start offset.</param>
    /// <param name="endOffset">The end offset.</param>
    public StreamDecoder3(ByteSource2 bounds, int startOffset, int endOffset)
    {
        // There are 256 model slots, one for each byte value. They are cleared again below, after
        // the context is set up.
        int[] tempBox = new int[256];

        this.SetState(0);
        this.SetRange(0);

        this.SetProbabilities(tempBox);
        this.context = new EncoderContext(bounds);
        this.context.fcnx(startOffset);
        // The byte span is scaled by the source's unit size. For example, offsets 10 to 30 with a
        // unit of 2 give 40.
        this.context.fcnt((endOffset - startOffset) * bounds.cdnm());
        MathHelpers.Fill<int>(this.GetProbabilities(), 0);
        // Only a stream that starts at offset zero gets the limit of 20; any later start uses
        // zero.
        this.SetLimit(startOffset == 0 ? 20 : 0);
    }

    /// <summary>
    /// Gets the probabilities.
    /// </summary>
    /// <returns>System.Int32[].</returns>
    internal int[] GetProbabilities()
    {
        return this.probabilities;
    }

    /// <summary>
    /// Sets the probabilities.
    /// </summary>
    /// <param name="row">The row.</param>
    internal void SetProbabilities(int[] row)
    {
        this.probabilities = row;
    }

    /// <summary>
    /// Gets the state.
    /// </summary>
    /// <returns>System.Int32.</returns>
    internal int GetState()
    {
        return this.state;
    }

    /// <summary>
    /// Sets the state.
    /// </summary>
    /// <param name="range">The value.</param>
    internal void SetState(int range)
    {
        this.state = range;
    }

    /// <summary>
    /// Gets the range.
    /// </summary>
    /// <returns>System.Int32.</returns>
    internal int GetRange()
    {
        return this.range;
    }

    /// <summary>
    /// Sets the range.
    /// </summary>
    /// <param name="distance">The distance.</param>
    internal void SetRange(int distance)
    {
        this.range = distance;
    }

    /// <summary>
    /// Gets the limit.
    /// </summary>
    /// <returns>System.Int32.</returns>
    internal int GetLimit()
    {
        return this.limit;
    }

    /// <summary>
    /// Sets the limit.
    /// </summary>
    /// <param name="length">The length.</param>
    internal void SetLimit(int length)
    {
        this.limit = length;
    }

    /// <summary>
    /// Decodes a block.
    /// </summary>
    /// <returns><c>true</c> if more data remains, <c>false</c> otherwise.</returns>
    public bool DecodeBlock()
    {
        bool more = true;
        // When the context reports it is already finished, false is returned without decoding
        // anything.
        if (this.context.fcnm())
        {
            return false;
        }

        byte[] buf = new byte[32];
        ProbabilityModel inflate = new ProbabilityModel(this.context);
        do
        {
            this.context.fcnl(buf);
            // The state and range are passed by reference, so they carry over from block to block
            // and from call to call.
            inflate.ejvr(this.GetProbabilities(), ref this.state, ref this.range);
            // Only the result from the final loop pass is returned.
            more = this.context.fcnp(this.GetLimit()) != 0;
        } while (this.context.fcnn());
        return more;
    }
}
