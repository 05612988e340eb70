/// <summary>
/// Returns a fixed path obtained from StringDecoder2.
/// </summary>
internal sealed class LabelProvider7 : Strategy
{
	public override string GetPath()
	{
		return StringDecoder2.GetString(1579421440);
	}
}
