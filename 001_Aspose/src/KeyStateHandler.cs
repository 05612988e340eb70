/// <summary>
/// Sign stores state decoded from data; Verify decodes data, combines it with that stored state
/// through scc, and writes it back into data.
/// </summary>
internal sealed class KeyStateHandler : IStateHandler
{
	private StateCodec.KeyState state;

	internal static bool IsEnabled()
	{
		return false;
	}

	public void Sign(byte[] data)
	{
		StateCodec.scb(data, out state);
	}

	public void Verify(byte[] data)
	{
		StateCodec.KeyState current;
		StateCodec.scb(data, out current);
		StateCodec.scc(ref current, ref state);
		StateCodec.scb(ref current, data);
	}
}
