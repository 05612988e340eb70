/*
 * Run-length decoder that rewinds both streams and decodes from the input to the output. Control
 * bytes 0 to 127 copy the next control + 1 bytes literally. Bytes 129 to 255 repeat one byte 257 -
 * control times, and 128 or the end of input stops decoding.
 */
using System.IO;

internal sealed partial class StreamCodec : ICodec2
{
	public FilterKind Codec()
	{
		return FilterKind.weo;
	}

	public void Transcode(Stream cpi, Stream cpo, int decodeParms, params object[] arguments)
	{
		cpi.Seek(0L, SeekOrigin.Begin);
		cpo.Seek(0L, SeekOrigin.Begin);
		int control = -1;
		byte[] buffer = new byte[128];
		while ((control = cpi.ReadByte()) != -1 && control != 128)
		{
			int remaining;
			if (control <= 127)
			{
				remaining = control + 1;
				int read = 0;
				while (remaining > 0)
				{
					read = cpi.Read(buffer, 0, remaining);
					// Input that ends early stops the literal copy instead of looping forever.
					if (read <= 0)
					{
						remaining = 0;
						continue;
					}
					cpo.Write(buffer, 0, read);
					remaining -= read;
				}
				continue;
			}
			int value = cpi.ReadByte();
			// Example: control 254 writes the next byte 3 times; 129 writes it 128 times.
			for (remaining = 0; remaining < 257 - control; remaining++)
			{
				cpo.WriteByte((byte)value);
			}
		}
	}

	public bool IsSupported()
	{
		return false;
	}
}
