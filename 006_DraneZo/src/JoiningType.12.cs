/// <summary>
/// Lists six joining kinds, from NON_JOINING at zero through TRANSPARENT at five.
/// </summary>
internal enum JoiningType
{
	NON_JOINING,
	JOIN_CAUSING,
	DUAL_JOINING,
	LEFT_JOINING,
	RIGHT_JOINING,
	TRANSPARENT
}
