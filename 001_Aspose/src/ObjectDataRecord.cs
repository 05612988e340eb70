/*
 * Turns an image into a tag-233 record holding a 20-byte header followed by the pixels. Each pixel
 * takes three bytes in blue, green, red order, rows run bottom first, and each row is padded to a
 * multiple of 4 bytes. When the pixel bytes plus 12 come to less than 8212, header and pixels
 * share Data; otherwise Data keeps only the header and the pixels are split into chunks. Serialize
 * writes the header with the first chunk as one record and each remaining chunk as its own tag-60
 * record.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;

internal sealed class ObjectDataRecord : TaggedBlock
{
	private ArrayList chunks;

	internal ObjectDataRecord()
	{
		SetTag((short)233);
	}

	/// <summary>
	/// Layout: size at offset 4, then from offset 8 a block starting with 12, x at 12, y at 14, 1
	/// at 16 and 24 at 18; all other bytes stay zero.
	/// </summary>
	internal static byte[] BuildHeader(int size, ushort x, ushort y)
	{
		byte[] array = new byte[20];
		array[0] = 9;
		array[2] = 1;
		Array.Copy(BitConverter.GetBytes(size), 0, array, 4, 4);
		int num = 8;
		array[num] = 12;
		num += 4;
		Array.Copy(BitConverter.GetBytes(x), 0, array, num, 2);
		Array.Copy(BitConverter.GetBytes(y), 0, array, num + 2, 2);
		num += 4;
		array[num] = 1;
		array[num + 2] = 24;
		num += 4;
		return array;
	}

	internal void LoadImage(byte[] image)
	{
		Bitmap bitmap;
		using (MemoryStream stream = new MemoryStream(image))
		using (Image source = Image.FromStream(stream))
		{
			bitmap = new Bitmap(source);
		}
		ushort num = (ushort)bitmap.Width;
		ushort num2 = (ushort)bitmap.Height;
		// The row stride is 3 bytes per pixel rounded up to 4: width 10 gives 30 + 2 padding = 32
		// bytes, and with height 5, num4 = 32 * 5 + 12 = 172.
		int width = num * 3;
		int num3 = width % 4;
		if (num3 != 0)
		{
			num3 = 4 - num3;
			width += num3;
		}
		int num4 = width * num2 + 12;
		int num5 = 8212;
		int num6 = 20;
		if (num4 < num5)
		{
			// Data is num4 + 8 bytes, the header followed by pixel rows from offset 20, so 172
			// gives 180 bytes.
			Data = new byte[num4 + 8];
			SetSize((short)Data.Length);
			Array.Copy(BuildHeader(num4, num, num2), 0, Data, 0, 20);
			for (int num7 = num2 - 1; num7 >= 0; num7--)
			{
				for (int num8 = 0; num8 < num; num8++)
				{
					Color pixel = bitmap.GetPixel(num8, num7);
					// Only an all-zero ARGB value becomes white here; other pixels keep their
					// colour channels, and alpha is dropped.
					if (pixel.ToArgb() == 0)
					{
						pixel = Color.White;
					}
					Data[num6++] = pixel.B;
					Data[num6++] = pixel.G;
					Data[num6++] = pixel.R;
				}
				if (num3 != 0)
				{
					for (int num9 = 0; num9 < num3; num9++)
					{
						Data[num6++] = 0;
					}
				}
			}
			bitmap.Dispose();
			return;
		}
		Data = BuildHeader(num4, num, num2);
		SetSize((short)20);
		chunks = new ArrayList();
		// The first chunk is 12 bytes shorter than num5, at 8200 bytes; from here on, num4 counts
		// only the pixel bytes still to be placed.
		byte[] array = new byte[num5 - 12];
		num4 -= 12;
		num6 = 0;
		for (int num10 = num2 - 1; num10 >= 0; num10--)
		{
			for (int num11 = 0; num11 < num; num11++)
			{
				Color pixel2 = bitmap.GetPixel(num11, num10);
				int argb = pixel2.ToArgb();
				int num12 = (argb >> 24) & 0xFF;
				int num13 = (argb >> 16) & 0xFF;
				int num14 = (argb >> 8) & 0xFF;
				int num15 = argb & 0xFF;
				if (num12 != 255)
				{
					// Partly transparent pixels are blended toward white: with alpha 128, a zero
					// channel becomes (int)(255 * 127/255) = 127.
					double num16 = (float)(255 - num12) / 255f;
					num13 += (int)((float)(255 - num13) * num16);
					num14 += (int)((float)(255 - num14) * num16);
					num15 += (int)((float)(255 - num15) * num16);
				}
				array[num6++] = (byte)num15;
				if (num6 == array.Length)
				{
					chunks.Add(array);
					num4 -= array.Length;
					// Each full chunk is stored, and the next is sized to the smaller of num5 and
					// the bytes left, so the last chunk ends exactly at the final byte.
					array = new byte[(num4 > num5) ? num5 : num4];
					num6 = 0;
				}
				array[num6++] = (byte)num14;
				if (num6 == array.Length)
				{
					chunks.Add(array);
					num4 -= array.Length;
					array = new byte[(num4 > num5) ? num5 : num4];
					num6 = 0;
				}
				array[num6++] = (byte)num13;
				if (num6 == array.Length)
				{
					chunks.Add(array);
					num4 -= array.Length;
					array = new byte[(num4 > num5) ? num5 : num4];
					num6 = 0;
				}
			}
			if (num3 == 0)
			{
				continue;
			}
			for (int num17 = 0; num17 < num3; num17++)
			{
				array[num6++] = 0;
				if (num6 == array.Length)
				{
					chunks.Add(array);
					num4 -= array.Length;
					array = new byte[(num4 > num5) ? num5 : num4];
					num6 = 0;
				}
			}
		}
		bitmap.Dispose();
		// When the pixels fill the last chunk exactly, the new array has length 0 and is not
		// added.
		if (array.Length != 0)
		{
			chunks.Add(array);
		}
	}

	internal override void Serialize(BinaryStreamWriter writer)
	{
		writer.WriteShort(GetTag());
		if (chunks == null)
		{
			writer.WriteShort(GetSize());
			writer.WriteBytes(Data);
			return;
		}
		byte[] array = (byte[])chunks[0];
		// The first record's length counts the 20-byte header plus the first chunk.
		writer.WriteShort((short)(GetSize() + array.Length));
		writer.WriteBytes(Data);
		writer.WriteBytes(array);
		for (int i = 1; i < chunks.Count; i++)
		{
			// Each further chunk is written as its own tag-60 record carrying its own length.
			writer.WriteShort((short)60);
			array = (byte[])chunks[i];
			writer.WriteShort((short)array.Length);
			writer.WriteBytes(array);
		}
	}
}
