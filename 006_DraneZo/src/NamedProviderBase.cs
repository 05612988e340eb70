/// <summary>
/// Abstract chunk base whose subclasses must report a provider name.
/// </summary>
internal abstract class NamedProviderBase : ChunkBase
{
	internal abstract string GetProviderName();
}
