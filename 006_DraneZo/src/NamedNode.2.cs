/// <summary>
/// Provider whose only behaviour is returning a fixed type name string.
/// </summary>
internal sealed class NamedNode : ProviderBase
{
	public override string GetTypeName()
	{
		return StringDecoder.cnxq(-1297246281);
	}
}
