/// <summary>
/// Describes a render setting by its decoded resource name and the ImageKind2.NamedOption kind.
/// </summary>
internal sealed class NamedOptionDescriptor : RenderSettingsBase
{
	internal override string ResourceName()
	{
		return StringDecoder2.GetString(1580727223);
	}

	internal override ImageKind2 CreateBuffer()
	{
		return ImageKind2.NamedOption;
	}
}
