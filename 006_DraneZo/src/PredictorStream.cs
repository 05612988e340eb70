/*
 * Reverses row predictors on a stream of image samples, handing out the restored bytes one at a
 * time. The constructor sizes a single row buffer. ReadByte and PeekByte call FillRow whenever
 * that buffer is used up. FillRow first undoes the per-row PNG filters when the predictor is 10 or
 * more, then the TIFF horizontal predictor when it is 2. The buffer keeps `bytesPerPixel` zero
 * bytes in front of the data, so the first pixel of a row has a zero left neighbour. Between calls
 * it still holds the previous row, which serves as the "up" row.
 */
using System;
using System.IO;

internal sealed class PredictorStream
{
	private Stream stream;

	private int predictor;

	private int columns;

	private int colors;

	private int bitsPerComponent;

	private int samplesPerRow;

	private int bytesPerPixel;

	private int rowLength;

	private byte[] row;

	private int position;

	public int PeekByte()
	{
		// When the row is used up, a new one is filled. The byte is returned without advancing
		// `position`, so the next ReadByte returns the same value.
		if (position >= rowLength)
		{
			if (!FillRow())
			{
				return -1;
			}
			return row[position];
		}
		return row[position];
	}

	public int ReadBytes(byte[] buffer, int offset, int count)
	{
		for (int i = 0; i < count; i++)
		{
			int num = ReadByte();
			if (num == -1)
			{
				// Returns the number of bytes stored before the end of the input, which can be
				// zero. When there is no end, it returns `count`.
				return i;
			}
			buffer[offset + i] = (byte)num;
		}
		return count;
	}

	public int ReadByte()
	{
		if (position >= rowLength && !FillRow())
		{
			return -1;
		}
		return row[position++];
	}

	private bool FillRow()
	{
		((IDisposableHandle)stream).Release();
		try
		{
			// Holds the previous row's bytes for the last `bytesPerPixel + 1` columns. Paeth reads
			// the upper-left byte from index `bytesPerPixel`.
			byte[] array = new byte[Math.Max(bytesPerPixel, colors) + 1];
			int num;
			if (predictor >= 10)
			{
				// PNG-style rows begin with a filter-type byte. Adding 10 maps 0 to 10 (no filter,
				// handled by default), 1–4 to cases 11–14, and larger values to the default raw
				// copy.
				num = stream.ReadByte();
				if (num == -1)
				{
					return false;
				}
				num += 10;
			}
			else
			{
				num = predictor;
			}
			int i;
			for (i = 0; i < bytesPerPixel + 1; i++)
			{
				array[i] = 0;
			}
			for (i = bytesPerPixel; i < rowLength; i++)
			{
				for (int num2 = bytesPerPixel; num2 > 0; num2--)
				{
					array[num2] = array[num2 - 1];
				}
				array[0] = row[i];
				int num3;
				if ((num3 = stream.ReadByte()) == -1)
				{
					// Running out before the first data byte means there is no row left. Running
					// out later leaves a partial row, and its remaining bytes keep the previous
					// row's values.
					if (i <= bytesPerPixel)
					{
						return false;
					}
					break;
				}
				switch (num)
				{
				case 11:
					// Sub: the byte `bytesPerPixel` to the left is already decoded in this row.
					row[i] = (byte)(row[i - bytesPerPixel] + num3);
					break;
				case 12:
					// Up: `row[i]` has not yet been overwritten, so it is still the previous row's
					// byte.
					row[i] = (byte)(row[i] + num3);
					break;
				case 13:
					// Average: `+` binds tighter than `>>`, so this is (left + up) / 2 rounded
					// down.
					row[i] = (byte)((row[i - bytesPerPixel] + row[i] >> 1) + num3);
					break;
				case 14:
				{
					// Paeth: with left=10, up=20 and upper-left=15, p=15 and the distances are 5,
					// 5 and 0, so the upper-left value 15 is chosen. Ties go to left first, then
					// up.
					int left = row[i - bytesPerPixel];
					int up = row[i];
					int num12 = array[bytesPerPixel];
					int num13 = left + up - num12;
					int num14 = num13 - left;
					if (num14 < 0)
					{
						num14 = -num14;
					}
					int num15 = num13 - up;
					if (num15 < 0)
					{
						num15 = -num15;
					}
					int num16 = num13 - num12;
					if (num16 < 0)
					{
						num16 = -num16;
					}
					row[i] = ((num14 > num15 || num14 > num16) ? ((num15 <= num16) ? ((byte)(up + num3)) : ((byte)(num12 + num3))) : ((byte)(left + num3)));
					break;
				}
				default:
					row[i] = (byte)num3;
					break;
				}
			}
			if (predictor == 2)
			{
				ulong num4;
				if (bitsPerComponent == 1)
				{
					// Seeded from a padding byte, which is always zero. Each incoming bit is XORed
					// with the bit `colors` positions earlier in the history, which is addition
					// modulo 2.
					num4 = row[bytesPerPixel - 1];
					for (i = bytesPerPixel; i < rowLength; i++)
					{
						for (int b = 7; b >= 0; b--)
						{
							num4 = (num4 << 1) | ((ulong)(row[i] >> b & 1) ^ (num4 >> (colors - 1) & 1));
						}
						row[i] = (byte)num4;
					}
				}
				else if (bitsPerComponent == 8)
				{
					for (i = bytesPerPixel; i < rowLength; i++)
					{
						// At 8 bits `bytesPerPixel` equals `colors`, so the first pixel adds the
						// zero padding.
						row[i] = (byte)(row[i] + row[i - colors]);
					}
				}
				else
				{
					for (i = 0; i < colors + 1; i++)
					{
						array[i] = 0;
					}
					// For example, 4-bit samples use mask 0xF, so each sum wraps within 4 bits.
					ulong num17 = (ulong)((1 << bitsPerComponent) - 1);
					ulong num5 = (num4 = 0uL);
					int num6;
					int num8 = (num6 = 0);
					int num7;
					int num11 = (num7 = bytesPerPixel);
					for (i = 0; i < columns; i++)
					{
						for (int j = 0; j < colors; j++)
						{
							if (num6 < bitsPerComponent)
							{
								num4 = (num4 << 8) | (uint)(row[num7++] & 0xFF);
								num6 += 8;
							}
							// Unpacks one sample from the bit accumulator and adds it to the same
							// component of the previous pixel. The result is packed into `num5`,
							// and the write index never passes the read index.
							array[j] = (byte)((array[j] + (num4 >> num6 - bitsPerComponent)) & num17);
							num6 -= bitsPerComponent;
							num5 = (num5 << bitsPerComponent) | array[j];
							num8 += bitsPerComponent;
							if (num8 >= 8)
							{
								row[num11++] = (byte)(num5 >> num8 - 8);
								num8 -= 8;
							}
						}
					}
					if (num8 > 0)
					{
						row[num11++] = (byte)((long)(num5 << 8 - num8) + ((long)num4 & ((1 << 8 - num8) - 1)));
					}
				}
			}
			// Skips the padding so readers start at the first data byte.
			position = bytesPerPixel;
			return true;
		}
		finally
		{
			((IDisposableHandle)stream).Close();
		}
	}

	public PredictorStream(Stream stream, int predictor, int columns, int colors, int bitsPerComponent)
	{
		this.stream = stream;
		this.predictor = predictor;
		this.columns = columns;
		this.colors = colors;
		this.bitsPerComponent = bitsPerComponent;
		// `checked` makes an oversized geometry throw OverflowException. For 100 columns, 3
		// colours at 8 bits: samplesPerRow=300, bytesPerPixel=3, rowLength=303. For 10 columns, 1
		// colour at 1 bit: bytesPerPixel=1, rowLength=3.
		checked
		{
			samplesPerRow = columns * colors;
			bytesPerPixel = (int)(((long)colors * bitsPerComponent + 7) >> 3);
			rowLength = (int)(((long)samplesPerRow * bitsPerComponent + 7) >> 3) + bytesPerPixel;
		}
		row = new byte[rowLength];
		for (int i = 0; i < rowLength; i++)
		{
			row[i] = 0;
		}
		// Marks the buffer as empty, so the first read triggers FillRow.
		position = rowLength;
	}
}
