/// <summary>
/// Three states with implicit values: NoVenture is 0, Evaluation 1 and Licensed 2, so a default
/// value reads as NoVenture.
/// </summary>
internal enum LicenseState
{
	NoVenture,
	Evaluation,
	Licensed
}
