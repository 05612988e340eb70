/// <summary>
/// Seven brush kinds, from Solid at zero to Tiling at six.
/// </summary>
internal enum BrushKind
{
	Solid,
	Hatch,
	Texture,
	LinearGradient,
	RadialGradient,
	PathGradient,
	Tiling
}
