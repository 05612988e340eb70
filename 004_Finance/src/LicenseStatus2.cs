/// <summary>
/// Represents the license type.
/// </summary>
internal enum LicenseStatus2
{
    /// <summary>
    /// NoVenture (0) is the default value.
    /// </summary>
    NoVenture = 0,
    Evaluation = 1,
    Licensed = 2,
}
