/// <summary>
/// Four directions stored as int values 0 to 3; RIGHT is zero, so it is the default of an unset
/// field.
/// </summary>
internal enum Direction : int
{
	RIGHT = 0,

	LEFT = 1,

	UP = 2,

	DOWN = 3,
}
