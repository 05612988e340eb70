/*
 * Holder pairing an unsigned 16-bit code with a byte payload.
 */
namespace DraneZo
{
	internal sealed class Packet2
	{
		public ushort Code;

		public byte[] Payload;
	}
}
