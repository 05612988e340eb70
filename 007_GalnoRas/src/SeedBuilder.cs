/// <summary>
/// Represents a builder of seed sequences for a payload buffer.
/// </summary>
internal sealed class SeedBuilder
{
    /// <summary>
    /// The payload buffer.
    /// </summary>
    private PayloadBuffer engine;

    /// <summary>
    /// The passphrase.
    /// </summary>
    private string passphrase;

    /// <summary>
    /// Initializes a new instance of the <see cref="SeedBuilder"/> class.
    /// </summary>
    /// <param name="engine">The payload buffer.</param>
    /// <param name="passphrase">The passphrase.</param>
    internal SeedBuilder(PayloadBuffer engine, string passphrase)
    {
        this.engine = engine;
        this.passphrase = passphrase;
    }

    /// <summary>
    /// Gets the payload buffer.
    /// </summary>
    /// <returns>The payload buffer.</returns>
    internal PayloadBuffer GetEngine()
    {
        return this.engine;
    }

    /// <summary>
    /// Sets the payload buffer.
    /// </summary>
    /// <param name="engine">The payload buffer.</param>
    internal void SetEngine(PayloadBuffer engine)
    {
        this.engine = engine;
    }

    /// <summary>
    /// Resets the buffer to the given length and returns the seed order.
    /// </summary>
    /// <param name="length">The buffer length.</param>
    /// <param name="values">The values that select the order.</param>
    /// <returns>The seed order.</returns>
    internal int[] BuildSeed(int length, int[] values)
    {
        // The reset happens first, so it takes effect even when values is null.
        this.engine.ResetBuffer(length, true);
        // Null, empty or even-length values give the second order and odd-length values the first.
        // Each call returns a new array, so callers may modify it.
        if (values != null && values.Length % 2 == 1)
        {
            return new int[] { 41, 25, 33, 15, 44, 76, 99, 12 };
        }

        return new int[] { 15, 33, 25, 41, 12, 99, 76, 44 };
    }
}
