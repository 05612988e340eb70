/// <summary>
/// Rendering quality levels: Invalid is -1, then Default 0 through AntiAlias 4.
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
