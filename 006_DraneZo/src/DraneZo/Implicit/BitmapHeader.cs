/*
 * Reads a BMP info header in either the 12-byte core layout or the 40-byte-or-longer layout, and
 * writes it back in the 40-byte layout. GetColorCount gives the byte length of the color table or
 * masks that follow the header.
 */
using System.IO;

namespace DraneZo.Implicit
{
	internal sealed class BitmapHeader
	{
		internal int HeaderSize = 40;

		internal int Width;

		internal int Height;

		internal ushort Planes;

		internal ushort BitCount;

		internal uint Compression;

		internal uint ImageSize;

		internal int XPelsPerMeter;

		internal int YPelsPerMeter;

		internal uint ClrUsed;

		internal uint ClrImportant;

		internal void Read(BinaryReader reader)
		{
			HeaderSize = reader.ReadInt32();
			switch (HeaderSize)
			{
				// In the core header, width and height are 16-bit and there are no compression or
				// palette fields. HeaderSize becomes 40 to match what Write emits.
				case 12:
					HeaderSize = 40;
					Width = reader.ReadUInt16();
					Height = reader.ReadUInt16();
					Planes = reader.ReadUInt16();
					BitCount = reader.ReadUInt16();
					break;
				default:
					Width = reader.ReadInt32();
					Height = reader.ReadInt32();
					Planes = reader.ReadUInt16();
					BitCount = reader.ReadUInt16();
					Compression = reader.ReadUInt32();
					ImageSize = reader.ReadUInt32();
					XPelsPerMeter = reader.ReadInt32();
					YPelsPerMeter = reader.ReadInt32();
					ClrUsed = reader.ReadUInt32();
					ClrImportant = reader.ReadUInt32();
					// Extra bytes in a longer header are skipped; a size of 124, for example,
					// skips 84.
					if (HeaderSize > 40)
					{
						reader.ReadBytes(HeaderSize - 40);
						HeaderSize = 40;
					}
					break;
			}
		}

		internal void Write(BinaryWriter writer)
		{
			writer.Write(HeaderSize);
			writer.Write(Width);
			writer.Write(Height);
			writer.Write((short)Planes);
			writer.Write((short)BitCount);
			writer.Write((int)Compression);
			writer.Write((int)ImageSize);
			writer.Write(XPelsPerMeter);
			writer.Write(YPelsPerMeter);
			writer.Write((int)ClrUsed);
			writer.Write((int)ClrImportant);
		}

		/// <summary>
		/// Returns bytes, not entries. An 8-bit image with ClrUsed 0 gives 256*4 = 1024. A 16- or
		/// 32-bit image with compression 3 gives 12, three 4-byte masks.
		/// </summary>
		internal int GetColorCount()
		{
			if (BitCount == 32 || BitCount == 16)
			{
				if (Compression == 3)
				{
					return 12;
				}
				return 0;
			}
			if (BitCount == 24)
			{
				return 0;
			}
			return ((ClrUsed != 0) ? (int)ClrUsed : (1 << BitCount)) * 4;
		}
	}
}
