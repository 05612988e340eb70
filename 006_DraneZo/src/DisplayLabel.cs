/// <summary>
/// A percentage field whose default name is a fixed string from StringDecoder2.
/// </summary>
internal sealed class DisplayLabel : PercentageCalculatedField
{
	protected override string GetDefaultName()
	{
		return StringDecoder2.GetString(1580693236);
	}
}
