/// <summary>
/// Plain holder for an id, two flags and a linked object; the constructor sets all four fields,
/// which remain writable.
/// </summary>
internal sealed class KeyPacketItem
{
	internal KeyPacketItem(ushort id, bool isEnabled, bool isLocked, object linked)
	{
		this.IsEnabled = isEnabled;
		this.linkedObj = linked;
		this.Id = id;
		this.IsLocked = isLocked;
	}

	internal ushort Id;

	internal object linkedObj;

	internal bool IsEnabled;

	internal bool IsLocked;
}
