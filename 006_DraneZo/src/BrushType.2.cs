/// <summary>
/// Five brush kinds, from Solid at 0 to PathGradient at 4.
/// </summary>
internal enum BrushType
{
	Solid,
	Hatch,
	Texture,
	LinearGradient,
	PathGradient
}
