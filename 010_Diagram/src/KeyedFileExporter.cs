/*
 * Serializes a CharMapper into memory and XORs its first 32 bytes with key bytes taken from the
 * GUID that forms the output file's name. The result goes into an ImagePart created for that path.
 */
using System;
using System.IO;

internal sealed class KeyedFileExporter
{
	public static ImagePart CreateEncodedFile(CharMapper subject, string outPath)
	{
		byte[] buffer;
		using (var stream = new MemoryStream())
		{
			subject.wef(stream, true, false);
			stream.Position = 0;
			buffer = DataConversionHelper.ReadAllBytes(stream);
		}
		return CreateFromBytes(buffer, outPath);
	}

	private static ImagePart CreateFromBytes(byte[] buffer, string outPath)
	{
		var bits = ObfuscateHeader(buffer, outPath);
		var subFile = new ImagePart(outPath, pt.GetString2(-231368465));
		subFile.hpu().Write(bits, 0, bits.Length);
		return subFile;
	}

	private static byte[] ObfuscateHeader(byte[] buffer, string outPath)
	{
		var keyString = GetKeyFromPath(outPath);

		// The buffer needs at least 32 bytes. The key is read backwards and wraps around: with 16
		// key bytes, byte 0 uses key[15], byte 15 uses key[0], and byte 16 uses key[15] again.
		for (int index = 0; index < 32; index++)
		{
			int index2 = keyString.Length - index % keyString.Length - 1;
			buffer[index] ^= keyString[index2];
		}

		return buffer;
	}

	private static byte[] GetKeyFromPath(string outPath)
	{
		string s = Path.GetFileNameWithoutExtension(outPath);
		// The file name without extension must parse as a Guid, or the Guid constructor throws
		// FormatException.
		return DataConversionHelper.GuidToMixedEndianBytes(new Guid(s));
	}
}
