/// <summary>
/// Names three license states, with NoVenture taking the default value 0.
/// </summary>
internal enum LicenseState
{
    NoVenture,
    Evaluation,
    Licensed
}
