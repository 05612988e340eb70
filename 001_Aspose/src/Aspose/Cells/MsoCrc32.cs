/*
 * Keeps a running checksum. The constructor builds a 256-entry table by shifting each byte value
 * left through 32 bits, XORing 0xAF whenever the top bit is carried out, and keeping the low 16
 * bits. Update indexes that table with the running value's top byte XOR each input byte, and the
 * value carries over between Update calls.
 */
namespace Aspose.Cells
{
	internal class MsoCrc32
	{
		private uint[] Cache = null;

		private uint crcValue = 0u;

		internal uint Value
		{
			get
			{
				return crcValue;
			}
		}

		internal MsoCrc32()
		{
			Cache = new uint[256];
			InitCrcCache();
		}

		internal void InitCrcCache()
		{
			for (int i = 0; i < 256; i++)
			{
				uint entry = (uint)i;
				entry <<= 24;
				for (int j = 0; j < 8; j++)
				{
					if ((entry & 0x80000000u) != 0)
					{
						entry <<= 1;
						entry ^= 0xAF;
					}
					else
					{
						entry <<= 1;
					}
				}
				entry &= 0xFFFF;
				Cache[i] = entry;
			}
		}

		internal void Update(byte[] buffer)
		{
			for (int i = 0; i < buffer.Length; i++)
			{
				byte b = buffer[i];
				uint index = crcValue;
				index >>= 24;
				index ^= b;
				crcValue <<= 8;
				crcValue ^= Cache[(int)index];
			}
		}
	}
}
