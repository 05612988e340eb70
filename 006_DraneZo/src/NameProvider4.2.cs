/// <summary>
/// Render settings that report a looked-up name and the Svg image kind.
/// </summary>
internal sealed class NameProvider4 : RenderSettings
{
	internal override string GetName()
	{
		return StringTable5.Lookup(-844749156);
	}
	internal override ImageKind GetKind()
	{
		return ImageKind.Svg;
	}
}
