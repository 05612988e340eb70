/// <summary>
/// Licensing states numbered 0, 1 and 2 in declared order.
/// </summary>
internal enum LicenseState
{
    NoVenture = 0,
    Evaluation,
    Licensed
}
