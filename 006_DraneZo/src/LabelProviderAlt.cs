/// <summary>
/// Returns a fixed path obtained from StringDecoder2.
/// </summary>
internal sealed class LabelProviderAlt : ProviderRegistry3
{
	public override string GetPath()
	{
		return StringDecoder2.GetString(1581166686);
	}
}
