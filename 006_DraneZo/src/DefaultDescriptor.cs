/// <summary>
/// Render-settings descriptor that supplies a decoded resource name and always selects the default
/// image kind.
/// </summary>
internal sealed class DefaultDescriptor : RenderSettingsBase
{
    internal override string ResourceName()
    {
        return StringDecoder2.GetString(1580697491);
    }
    internal override ImageKind2 CreateBuffer()
    {
        return ImageKind2.Default;
    }
}
