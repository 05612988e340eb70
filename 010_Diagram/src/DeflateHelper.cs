using System.IO;

internal sealed class DeflateHelper
{
	/// <summary>
	/// Compresses at the best level. The compressor is closed before ToArray so all pending output
	/// is flushed.
	/// </summary>
	internal static byte[] Compress(byte[] data)
	{
		MemoryStream output = new MemoryStream();
		SecureStream compressor = new SecureStream((Stream)output, CompressionMode4.Compress, CompressionLevel.BestCompression, true);
		compressor.Write(data, 0, data.Length);
		compressor.Close();
		data = output.ToArray();
		output.Close();
		return data;
	}

	/// <summary>
	/// Inflates into a buffer that reserves room for a header in front: 22 bytes for WMF, 512 for
	/// PICT, none otherwise. Only WMF gets a header written. Reading stops at end of data or when the buffer
	/// is full.
	/// </summary>
	internal static byte[] DecompressWmf(bool isWmf, bool isPict, int width, int height, int dpi, byte[] data, int length)
	{
		MemoryStream input = new MemoryStream(data);
		SecureStream decompressor = new SecureStream((Stream)input, CompressionMode4.Decompress);
		int offset = 0;
		if (isWmf)
		{
			offset = 22;
		}
		else if (isPict)
		{
			offset = 512;
		}

		byte[] result = new byte[offset + length];
		int read = 0;
		while (true)
		{
			read = decompressor.Read(result, offset, result.Length - offset);
			if (read <= 0 || offset + read >= result.Length)
			{
				break;
			}

			offset += read;
		}

		decompressor.Close();
		input.Close();

		if (isWmf)
		{
			// Writes the placeable WMF header. The size is scaled from 96 dpi, e.g. width 96 at
			// 192 dpi gives 192. The checksum starts at 22289 and is XORed with each written word.
			// The reserved 4 bytes are skipped before the checksum is stored at offset 20.
			System.Array.Copy(System.BitConverter.GetBytes(2596720087u), 0, result, 0, 4);
			short checksum = 22289;
			offset = 10;
			ushort word = (ushort)(width * dpi / 96f + 0.5);
			System.Array.Copy(System.BitConverter.GetBytes(word), 0, result, offset, 2);
			checksum ^= (short)word;
			word = (ushort)(height * dpi / 96f + 0.5);
			System.Array.Copy(System.BitConverter.GetBytes(word), 0, result, offset + 2, 2);
			checksum ^= (short)word;
			offset += 4;
			word = (ushort)dpi;
			System.Array.Copy(System.BitConverter.GetBytes(word), 0, result, offset, 2);
			checksum ^= (short)word;
			offset += 2;
			offset += 4;
			System.Array.Copy(System.BitConverter.GetBytes(checksum), 0, result, offset, 2);
		}

		return result;
	}
}
