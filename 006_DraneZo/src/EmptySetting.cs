/// <summary>
/// Provider registry entry whose only behavior is returning a fixed name.
/// </summary>
internal sealed class EmptySetting : ProviderRegistry3
{
	public override string GetName()
	{
		return "pdfmark";
	}
}
