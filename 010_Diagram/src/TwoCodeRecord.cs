/// <summary>
/// TextNodeBase preset with 2, a string-table name and 16488.
/// </summary>
internal sealed class TwoCodeRecord : TextNodeBase
{
	public TwoCodeRecord() : base(2, StringTable.GetString2(-231465319), 16488)
	{
	}
}
