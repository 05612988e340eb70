/// <summary>
/// Names four modes, AnyOn through AllOff, numbered 0 to 3, with AnyOn as the default.
/// </summary>
internal enum ToggleMode : int
{
	AnyOn = 0,
	AllOn = 1,
	AnyOff = 2,
	AllOff = 3,
}
