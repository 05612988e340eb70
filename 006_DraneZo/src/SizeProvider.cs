/// <summary>
/// An item writer that reports a fixed item count of six to its base.
/// </summary>
internal sealed class SizeProvider : ItemWriterBase
{
	protected override int GetItemCount()
	{
		return 6;
	}
}
