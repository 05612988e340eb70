/// <summary>
/// Three states valued 0 to 2: NoVenture, Evaluation, Licensed.
/// </summary>
internal enum LicenseState
{
NoVenture = 0,
Evaluation = 1,
Licensed = 2,
}
