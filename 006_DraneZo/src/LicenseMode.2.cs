/// <summary>
/// Three license states numbered zero to two, with NoVenture as the zero default.
/// </summary>
enum LicenseMode
{
    NoVenture = 0,
    Evaluation = 1,
    Licensed = 2,
}
