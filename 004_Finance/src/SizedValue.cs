/// <summary>
/// ValueBase subtype that only passes 26 to its base constructor.
/// </summary>
internal sealed class SizedValue : ValueBase
{
	private short size;

	public SizedValue()
		: base(26)
	{
	}
}
