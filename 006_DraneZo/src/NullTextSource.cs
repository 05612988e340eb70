/// <summary>
/// Supplies no text: GetText returns string.Empty for every parent.
/// </summary>
internal sealed class NullTextSource : TextFormatterBase
{
	public string GetText(ParentBase parent)
	{
		return string.Empty;
	}
}
