/// <summary>
/// Text node record fixed to 2, a StringTable label and code 16446.
/// </summary>
internal sealed class GradientRecord : TextNodeBase
{
	public GradientRecord() : base(2, StringTable.GetString2(-231465069), 16446)
	{
	}
}
