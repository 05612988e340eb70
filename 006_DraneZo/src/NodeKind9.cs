/// <summary>
/// Enumeration of None and three ranked kinds, with None at zero.
/// </summary>
internal enum NodeKind9
{
	None = 0,
	Primary = 1,
	Secondary = 2,
	Tertiary = 3,
}
