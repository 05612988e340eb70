/// <summary>
/// Render quality modes, with Invalid at -1 just below Default at zero.
/// </summary>
internal enum RenderQuality
{
	Invalid = -1,
	Default,
	HighSpeed,
	HighQuality,
	None,
	AntiAlias
}
