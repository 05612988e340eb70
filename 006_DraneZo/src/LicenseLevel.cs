/// <summary>
/// Three license levels numbered 0 to 2, with NoVenture as the default.
/// </summary>
internal enum LicenseLevel : int
{
    NoVenture = 0,
    Evaluation = 1,
    Licensed = 2,
}
