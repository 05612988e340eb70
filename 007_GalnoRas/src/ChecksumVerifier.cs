/// <summary>
/// Represents a verifier of the encoder's buffer content.
/// </summary>
internal sealed class ChecksumVerifier
{
    /// <summary>
    /// The encoder whose buffer is verified.
    /// </summary>
    private StreamEncoder source;

    /// <summary>
    /// Initializes a new instance of the <see cref="ChecksumVerifier"/> class.
    /// </summary>
    /// <param name="source">The encoder whose buffer is verified.</param>
    internal ChecksumVerifier(StreamEncoder source)
    {
        this.source = source;
    }

    /// <summary>
    /// Compares the buffer bytes with the secondary context and returns them as integers.
    /// </summary>
    /// <param name="first">The first seed value.</param>
    /// <param name="second">The second seed value.</param>
    /// <returns>A collection with a value for each byte of the buffer.</returns>
    internal int[] VerifyBytes(uint first, uint second)
    {
        // One slot per buffer byte; slots from half onwards stay zero.
        int[] coordinates = new int[this.source.GetBuffer().Length];

        // The uint sum wraps in the default unchecked context before the cast, e.g. 4000000000 +
        // 500000000 gives 205032704. When the loop below runs, it overwrites this slot.
        coordinates[0] = (int)(first + second);

        if (this.source.GetBuffer().Length > 0 && this.source.GetBuffer().CanRead)
        {
            // Length 10 and length 11 both give half = 6, so slightly more than half the bytes are
            // taken.
            int half = (int)this.source.GetBuffer().Length / 2 + 1;

            byte[] byteSegments = this.source.GetBuffer().ToArray();
            for (int i = 0; i < half; i++)
            {
                // GetCheckBytes must supply at least half entries. A mismatch does not stop the
                // loop, and each mismatching byte calls ResetCounter(150) again.
                if (byteSegments[i] != (byte)this.source.GetSecondaryContext().GetCheckBytes()[i])
                {
                    GlobalSettings.ResetCounter(150);
                }

                coordinates[i] = byteSegments[i];
            }

            // Runs after the loop whether or not any byte mismatched.
            GlobalSettings.SetEnabled(false);
        }

        return coordinates;
    }

    /// <summary>
    /// Gets the encoder whose buffer is verified.
    /// </summary>
    /// <returns>The encoder.</returns>
    internal StreamEncoder GetSource()
    {
        return this.source;
    }

    /// <summary>
    /// Sets the encoder whose buffer is verified.
    /// </summary>
    /// <param name="source">The encoder.</param>
    internal void SetSource(StreamEncoder source)
    {
        this.source = source;
    }
}
