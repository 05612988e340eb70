/// <summary>
/// Represents states of application license
/// </summary>
internal enum LicenseLevel
{
    /// <summary>
    /// No venture
    /// </summary>
    NoVenture,
    /// <summary>
    /// Evaluation
    /// </summary>
    Evaluation,
    /// <summary>
    /// Licensed
    /// </summary>
    Licensed,
}
