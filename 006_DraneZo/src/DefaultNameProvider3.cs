/// <summary>
/// Supplies its colour prefix as one fixed string read through StringDecoder2.
/// </summary>
internal sealed class DefaultNameProvider3 : ColorSpecifier
{
	protected override string GetColorPrefix()
	{
		return StringDecoder2.GetString(1580691628);
	}
}
