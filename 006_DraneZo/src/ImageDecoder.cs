/// <summary>
/// Undoes PNG-style row filters and the TIFF horizontal predictor on a byte source, serving decoded
/// bytes one at a time. The buffer keeps bytesPerPixel zero bytes ahead of one row, and the row
/// stays in place after it is read, so Up, Average and Paeth read the previous row from it.
/// Position starts at the end, so the first ReadByte or PeekByte decodes a row; both return -1 once
/// no row can be decoded.
/// </summary>
internal sealed class ImageDecoder
{
	internal interface IByteSource
	{
		int NextByte();
	}

	private IByteSource source;

	private int predictor;

	private int columns;

	private int colors;

	private int bitsPerComponent;

	private int samplesPerRow;

	private int bytesPerPixel;

	private int bufferSize;

	private byte[] buffer;

	private int position;

	public ImageDecoder(IByteSource inStream, int predictor, int columns, int colors, int bitsPerComponent)
	{
		source = inStream;
		this.predictor = predictor;
		this.columns = columns;
		this.colors = colors;
		this.bitsPerComponent = bitsPerComponent;
		samplesPerRow = this.columns * this.colors;
		bytesPerPixel = (this.colors * this.bitsPerComponent + 7) >> 3;
		// Example: 3 columns, 3 colors and 8 bits give bytesPerPixel 3 and bufferSize 9 + 3 = 12,
		// with row data at indices 3 to 11.
		bufferSize = ((samplesPerRow * this.bitsPerComponent + 7) >> 3) + bytesPerPixel;
		buffer = new byte[bufferSize];
		for (int i = 0; i < bufferSize; i++)
		{
			buffer[i] = 0;
		}
		position = bufferSize;
	}

	public int PeekByte()
	{
		if (position >= bufferSize && !DecodeRow())
		{
			return -1;
		}
		return buffer[position];
	}

	public int ReadByte()
	{
		if (position >= bufferSize && !DecodeRow())
		{
			return -1;
		}
		byte result = buffer[position++];
		return result;
	}

	private bool DecodeRow()
	{
		// history holds the old bytes of the last bytesPerPixel positions, so
		// history[bytesPerPixel] is the previous row's byte one pixel left, the upper-left value
		// for Paeth.
		byte[] history = new byte[((bytesPerPixel > colors) ? bytesPerPixel : colors) + 1];
		int filter;
		if (predictor >= 10)
		{
			int filterByte = source.NextByte();
			if (filterByte == -1)
			{
				return false;
			}
			// Filter bytes 0 to 4 become 10 to 14: 10 copies raw bytes, 11 to 14 add left, up,
			// average or Paeth.
			filter = filterByte + 10;
		}
		else
		{
			filter = predictor;
		}
		for (int i = 0; i < bytesPerPixel + 1; i++)
		{
			history[i] = 0;
		}
		for (int j = bytesPerPixel; j < bufferSize; j++)
		{
			for (int k = bytesPerPixel; k > 0; k--)
			{
				history[k] = history[k - 1];
			}
			history[0] = buffer[j];
			int value = source.NextByte();
			if (value == -1)
			{
				// End of input on the first data byte means no row; later in the row the partial
				// row is kept, its remaining bytes left from the previous row.
				if (j > bytesPerPixel)
				{
					break;
				}
				return false;
			}
			switch (filter)
			{
			case 11:
				buffer[j] = (byte)(buffer[j - bytesPerPixel] + value);
				break;
			case 12:
				buffer[j] = (byte)(buffer[j] + value);
				break;
			case 13:
				buffer[j] = (byte)((buffer[j - bytesPerPixel] + buffer[j] >> 1) + value);
				break;
			case 14:
			{
				// Paeth adds whichever of left, up and upper-left lies closest to left + up -
				// upLeft, preferring left, then up, on ties.
				int left = buffer[j - bytesPerPixel];
				int up = buffer[j];
				int upLeft = history[bytesPerPixel];
				int estimate = left + up - upLeft;
				int distanceLeft;
				int distanceUp;
				int distanceUpLeft;
				if ((distanceLeft = estimate - left) < 0)
				{
					distanceLeft = -distanceLeft;
				}
				if ((distanceUp = estimate - up) < 0)
				{
					distanceUp = -distanceUp;
				}
				if ((distanceUpLeft = estimate - upLeft) < 0)
				{
					distanceUpLeft = -distanceUpLeft;
				}
				if (distanceLeft <= distanceUp && distanceLeft <= distanceUpLeft)
				{
					buffer[j] = (byte)(left + value);
				}
				else if (distanceUp <= distanceUpLeft)
				{
					buffer[j] = (byte)(up + value);
				}
				else
				{
					buffer[j] = (byte)(upLeft + value);
				}
				break;
			}
			default:
				buffer[j] = (byte)value;
				break;
			}
		}
		// Predictor 2 bytes were copied raw above; each sample now gets the same component one
		// pixel to its left added.
		if (predictor == 2)
		{
			if (bitsPerComponent == 1)
			{
				// For 1-bit samples each bit is XORed with the decoded bit one pixel to the left,
				// one bit at a time across every byte.
				ulong bits = buffer[bytesPerPixel - 1];
				for (int j = bytesPerPixel; j < bufferSize; j++)
				{
					for (int b = 7; b >= 0; b--)
					{
						bits = (bits << 1) | ((ulong)(buffer[j] >> b & 1) ^ (bits >> (colors - 1) & 1));
					}
					buffer[j] = (byte)bits;
				}
			}
			else if (bitsPerComponent == 8)
			{
				// At 8 bits colors equals bytesPerPixel, so the first pixel adds the zero padding.
				for (int j = bytesPerPixel; j < bufferSize; j++)
				{
					buffer[j] += buffer[j - colors];
				}
			}
			else
			{
				// Other depths unpack samples across byte boundaries, keep a running sum per
				// component in history masked to bitsPerComponent bits, and repack the sums in
				// place.
				for (int i = 0; i < colors + 1; i++)
				{
					history[i] = 0;
				}
				ulong mask = (ulong)((1 << bitsPerComponent) - 1);
				ulong output = 0uL;
				ulong input = 0uL;
				int inputBits = 0;
				int outputBits = 0;
				int readIndex = bytesPerPixel;
				int writeIndex = bytesPerPixel;
				for (int column = 0; column < columns; column++)
				{
					for (int component = 0; component < colors; component++)
					{
						if (inputBits < bitsPerComponent)
						{
							input = (input << 8) | (uint)(buffer[readIndex++] & 0xFF);
							inputBits += 8;
						}
						history[component] = (byte)((history[component] + (input >> inputBits - bitsPerComponent)) & mask);
						inputBits -= bitsPerComponent;
						output = (output << bitsPerComponent) | history[component];
						outputBits += bitsPerComponent;
						if (outputBits >= 8)
						{
							buffer[writeIndex++] = (byte)(output >> outputBits - 8);
							outputBits -= 8;
						}
					}
				}
				if (outputBits > 0)
				{
					buffer[writeIndex++] = (byte)((long)(output << 8 - outputBits) + ((long)input & ((1 << 8 - outputBits) - 1)));
				}
			}
		}
		// Reads resume at the first data byte, after the padding.
		position = bytesPerPixel;
		return true;
	}
}
