/// <summary>
/// Five horizontal modes numbered 0 to 4; NormalHorizontal is zero, so it is the default of an
/// unset field.
/// </summary>
internal enum HorizontalMode : int
{
	NormalHorizontal = 0,

	Left = 1,

	Centre = 2,

	Right = 3,

	ContinuousHorizontal = 4,
}
