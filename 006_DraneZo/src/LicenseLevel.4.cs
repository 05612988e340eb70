/// <summary>
/// Three license levels, with NoVenture as the zero default.
/// </summary>
internal enum LicenseLevel
{
    NoVenture = 0,
    Evaluation = 1,
    Licensed = 2,
}
