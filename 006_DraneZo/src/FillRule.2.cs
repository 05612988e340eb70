/// <summary>
/// Two fill rules numbered from one, so the default value of zero matches neither member.
/// </summary>
internal enum FillRule
{
	Alternate = 1,
	Winding = 2,
}
