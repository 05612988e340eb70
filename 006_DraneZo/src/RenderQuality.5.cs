/// <summary>
/// Quality levels from -1 to 4, numbered exactly like the same-named members of
/// System.Drawing.Drawing2D.SmoothingMode.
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
