/// <summary>
/// Gives the inherited auto-numbered naming a fixed decoded default name.
/// </summary>
internal sealed class TypeLabelProvider3 : AutoNumberedName
{
	protected override string GetDefaultName()
	{
		return StringDecoder2.GetString(1580693193);
	}
}
