/// <summary>
/// Three license states numbered 0 to 2; default(LicenseState) is NoVenture.
/// </summary>
internal enum LicenseState
{
    NoVenture,
    Evaluation,
    Licensed
}
