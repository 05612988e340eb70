/// <summary>
/// Plain holder for a one-byte tag, a signed 16-bit port and an unsigned 32-bit address, each with
/// a getter and setter.
/// </summary>
internal sealed class HeaderData
{
	private byte tag;

	private short port;

	private uint address;

	internal byte GetTag()
	{
		return tag;
	}

	internal void SetTag(byte value)
	{
		tag = value;
	}

	internal short GetPort()
	{
		return port;
	}

	internal void SetPort(short value)
	{
		port = value;
	}

	internal uint GetAddress()
	{
		return address;
	}

	internal void SetAddress(uint value)
	{
		address = value;
	}
}
