/// <summary>
/// Three license states, NoVenture, Evaluation and Licensed, with implicit values 0 to 2.
/// </summary>
internal enum LicenseState
{
	NoVenture,
	Evaluation,
	Licensed
}
