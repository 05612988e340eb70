/// <summary>
/// Lists seven vertical alignment choices, from normal vertical through top, cap, half and base to
/// bottom and continuous vertical.
/// </summary>
internal enum BaselineAlignment
{
	NormalVertical,
	Top,
	Cap,
	Half,
	Base,
	Bottom,
	ContinuousVertical
}
