/// <summary>
/// Four integer values.
/// </summary>
internal struct IntQuad
{
    /// <summary>
    /// Mutable struct: a copy changes independently, so assign it back after editing.
    /// </summary>
    public int First;

    public int Second;

    public int Third;

    public int Fourth;
}
