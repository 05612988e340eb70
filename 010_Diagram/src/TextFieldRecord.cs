/// <summary>
/// TextNodeBase preset with 3, a table label and 16610.
/// </summary>
internal sealed class TextFieldRecord : TextNodeBase
{
	public TextFieldRecord() : base(3, StringTable.GetString2(-231421051), 16610)
	{
	}
}
