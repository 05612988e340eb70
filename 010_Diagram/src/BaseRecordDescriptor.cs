/// <summary>
/// Configures TextNodeBase with 2, a string-table label and 16402.
/// </summary>
internal sealed class BaseRecordDescriptor : TextNodeBase
{
	public BaseRecordDescriptor() : base(2, StringTable.GetString2(-231418762), 16402)
	{
	}
}
