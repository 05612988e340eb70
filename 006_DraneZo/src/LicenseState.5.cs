/// <summary>
/// Three states numbered implicitly: NoVenture 0, Evaluation 1, Licensed 2.
/// </summary>
internal enum LicenseState
{
	NoVenture = 0,
	Evaluation,
	Licensed,
}
