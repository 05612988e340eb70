/// <summary>
/// An item writer whose item count is always one.
/// </summary>
internal sealed class UnitValueSource : ItemWriterBase
{
	protected override int GetItemCount()
	{
		return 1;
	}
}
