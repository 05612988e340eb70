/// <summary>
/// Applies one style setting, with a flag for inheritance.
/// </summary>
internal abstract class StyleApplier
{
	internal abstract void ApplySetting(StyleSetting setting, bool inherit);
}
