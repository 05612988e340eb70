/// <summary>
/// A static constructor fills one shared 256-byte array so each entry equals its index, and
/// GetBytes returns that same array.
/// </summary>
internal sealed class IdentityByteTable : IBytesProvider
{
	public static byte[] IdentityBytes;

	static IdentityByteTable()
	{
		IdentityBytes = new byte[256];
		for (int i = 0; i <= 255; i++)
		{
			IdentityBytes[i] = (byte)i;
		}
	}

	[System.Runtime.CompilerServices.SpecialName]
	public byte[] GetBytes()
	{
		return IdentityBytes;
	}
}
