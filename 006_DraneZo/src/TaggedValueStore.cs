/// <summary>
/// Keeps keys 0 and 7 in its own fields and forwards every other key's Get and Set to TextMetrics,
/// so those two never reach the base storage.
/// </summary>
internal sealed class TaggedValueStore : TextMetrics
{
	private int slot0Value;

	private int slot7Value;

	internal override int Get(byte key)
	{
		return key switch
		{
			0 => slot0Value, 
			7 => slot7Value, 
			_ => base.Get(key), 
		};
	}

	internal override void Set(byte key, int value)
	{
		switch (key)
		{
		default:
			base.Set(key, value);
			break;
		case 0:
			slot0Value = value;
			break;
		case 7:
			slot7Value = value;
			break;
		}
	}
}
