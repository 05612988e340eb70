/*
 * Supplies the element's name as an entry looked up from StringTable.
 */
#pragma warning disable 1591

internal sealed class NameProvider : ElementBase
{
	protected override string GetName()
	{
		return StringTable.GetString(391566829);
	}
}
