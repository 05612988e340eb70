/// <summary>
/// Rendering quality settings, with Invalid at -1 below the zero Default.
/// </summary>
internal enum RenderQuality
{
	Invalid = -1,
	Default = 0,
	HighSpeed = 1,
	HighQuality = 2,
	None = 3,
	AntiAlias = 4
}
