/// <summary>
/// Render quality choices. Invalid is -1, so Default is zero, HighSpeed 1, HighQuality 2, None 3
/// and AntiAlias 4.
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
