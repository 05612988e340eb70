/// <summary>
/// Text-node record that passes constant arguments and a table string to TextNodeBase.
/// </summary>
internal sealed class ObjectTypeRecord : TextNodeBase
{
	public ObjectTypeRecord() : base(5, StringTable.GetString2(-231465274), 16485)
	{
	}
}
