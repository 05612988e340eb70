/// <summary>
/// Returns a fixed string-table entry as this CompareOptions2 override's result.
/// </summary>
internal sealed class DisplayNameProvider3 : CompareOptions2
{
	public override string __n47adfeac4d6adc477d076756()
	{
		return StringTable5.Lookup(-843744286);
	}
}
