/// <summary>
/// Lists five fill styles numbered 0 to 4; Solid is the enum's default value 0.
/// </summary>
internal enum FillKind : int
{
	Solid = 0,
	Hatch = 1,
	Texture = 2,
	LinearGradient = 3,
	PathGradient = 4,
}
