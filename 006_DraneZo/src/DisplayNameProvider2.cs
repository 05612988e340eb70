/// <summary>
/// Supplies the preset's name as a string decoded from a fixed id.
/// </summary>
internal sealed class DisplayNameProvider2 : Presets
{
	public override string GetName()
	{
		return (StringDecoder2.GetString (1580483930));
	}
}
