/// <summary>
/// A start and end pair of integer values.
/// </summary>
internal struct IntPair
{
    /// <summary>
    /// As a struct, an unset pair has both Start and End at zero.
    /// </summary>
    public int Start;

    public int End;
}
