/// <summary>
/// License
/// </summary>
internal enum LicenseLevel : int
{
    /// <summary>
    /// License not installed
    /// </summary>
    NoVenture,

    /// <summary>
    /// Evaluation license installed
    /// </summary>
    Evaluation,

    /// <summary>
    /// Licensed mode
    /// </summary>
    Licensed
}
