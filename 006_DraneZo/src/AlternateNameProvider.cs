/// <summary>
/// Returns an alternate name looked up in StringTable2.
/// </summary>
internal sealed class AlternateNameProvider : pci
{
	protected override string GetAlternateName()
	{
		return StringTable2.ezih(936682210);
	}
}
