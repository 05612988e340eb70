/// <summary>
/// Style definition whose horizontal scale starts at 1 and whose style name is fixed.
/// </summary>
internal sealed class DefaultLayer : StyleDefinition2
{
	public DefaultLayer(string name, ReportElement element)
		: base(name, element)
	{
		HorizontalScale = 1f;
	}

	protected override string GetStyleName()
	{
		return StringDecoder2.GetString(1580692365);
	}
}
