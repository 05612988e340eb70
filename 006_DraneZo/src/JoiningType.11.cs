/// <summary>
/// Six joining kinds numbered 0 to 5; NON_JOINING is zero, so it is the default of an unset field.
/// </summary>
internal enum JoiningType : int
{
	NON_JOINING = 0,

	JOIN_CAUSING = 1,

	DUAL_JOINING = 2,

	LEFT_JOINING = 3,

	RIGHT_JOINING = 4,

	TRANSPARENT = 5,
}
