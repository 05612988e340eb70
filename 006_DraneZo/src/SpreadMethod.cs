/// <summary>
/// Values follow declaration order starting at zero: Pad is 0, Reflect is 1 and Repeat is 2.
/// </summary>
internal enum SpreadMethod: int
{
    /// <summary>
    /// Pad sample by constant color.
    /// </summary>
    Pad,
    /// <summary>
    /// Pad sample by reflecting during odd iterations and original
    /// during even.
    /// </summary>
    Reflect,
    /// <summary>
    /// Sample the are continuously.
    /// </summary>
    Repeat
}
