/// <summary>
/// Text node type that only forwards fixed arguments to TextNodeBase.
/// </summary>
internal sealed class DefaultTextField : TextNodeBase
{
	public DefaultTextField() : base(1, StringTable.GetString2(-231420963), 16419)
	{
	}
}
