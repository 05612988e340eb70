/// <summary>
/// Byte-wise XOR cipher with a 16-bit rolling key seeded by mode. Each call XORs with the key's
/// high byte, then advances the key to (plain byte + key) * 52845 + 22719 mod 65536, so bytes must
/// pass through one instance in order.
/// </summary>
internal sealed class StreamCipher
{
	private int key;

	public StreamCipher(StreamCipher.CodeMode mode)
	{
		switch (mode)
		{
		case StreamCipher.CodeMode.Eexec:
		{
			this.key = 55665;
			break;
		}
		case StreamCipher.CodeMode.CharString:
		{
			this.key = 4330;
			break;
		}
		}
	}

	public byte Encrypt(byte value)
	{
		byte b = (byte)(this.key >> 8);
		byte b2 = (byte)(value ^ b);
		this.key = (((int)value + this.key) * 52845 + 22719 & 65535);
		return b2;
	}

	public byte Decrypt(byte value)
	{
		byte b = (byte)(this.key >> 8);
		byte b2 = (byte)(value ^ b);
		this.key = (((int)b2 + this.key) * 52845 + 22719 & 65535);
		return b2;
	}

	public enum CodeMode
	{
		Eexec,

		CharString
	}
}
