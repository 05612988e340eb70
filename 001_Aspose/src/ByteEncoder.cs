/*
 * Hex helpers that all delegate to one shared HexCodec2. Byte overloads fill in the offset, length
 * and case arguments and call the codec's Encode or Decode. String inputs go to its EncodeText or
 * DecodeString. Results are either gathered in a MemoryStream and returned as an array, or written
 * to the caller's stream, with the codec's int result returned.
 */
using System;
using System.IO;

internal sealed class ByteEncoder
{
	/// <summary>
	/// With a private constructor, the type is used only through its static members.
	/// </summary>
	private ByteEncoder()
	{
	}

	private static readonly HexCodec2 encoder = new HexCodec2();

	public static string EncodeHex(byte[] data)
	{
		return ByteEncoder.EncodeHex(data, false);
	}

	public static string EncodeHex(byte[] data, bool upperCase)
	{
		return ByteEncoder.EncodeHex(data, 0, data.Length, upperCase);
	}

	public static string EncodeHex(byte[] data, int offset, int length)
	{
		return ByteEncoder.EncodeHex(data, offset, length, false);
	}

	public static string EncodeHex(byte[] data, int offset, int length, bool upperCase)
	{
		// Casing is changed only after the bytes are turned into text, and only when upperCase is
		// set; otherwise the text is left as the conversion produced it.
		string text = TextCodec2.ncm(ByteEncoder.EncodeHexBytes(data, offset, length));
		if (upperCase)
		{
			text = text.ToUpperInvariant();
		}
		return text;
	}

	public static byte[] EncodeHexBytes(byte[] data)
	{
		return ByteEncoder.EncodeHexBytes(data, 0, data.Length);
	}

	public static byte[] EncodeHexBytes(byte[] data, int offset, int length)
	{
		// Reserves two output bytes per input byte, so 16 bytes reserve 32; the stream still grows
		// if more is written.
		MemoryStream memoryStream = new MemoryStream(length * 2);
		ByteEncoder.encoder.Encode(data, offset, length, memoryStream);
		return memoryStream.ToArray();
	}

	public static int EncodeHexToStream(byte[] data, Stream output)
	{
		return ByteEncoder.encoder.Encode(data, 0, data.Length, output);
	}

	public static int EncodeHexToStream(byte[] data, int offset, int length, Stream output)
	{
		return ByteEncoder.encoder.Encode(data, offset, length, output);
	}

	public static byte[] DecodeHexBytes(byte[] data)
	{
		return ByteEncoder.DecodeHexBytes(data, 0, data.Length);
	}

	public static byte[] DecodeHexBytes(byte[] data, int offset, int length)
	{
		// Rounds an odd count up, so 5 input bytes reserve 3.
		MemoryStream memoryStream = new MemoryStream((length + 1) / 2);
		ByteEncoder.encoder.Decode(data, offset, length, memoryStream);
		return memoryStream.ToArray();
	}

	public static byte[] DecodeHex(string text)
	{
		MemoryStream memoryStream = new MemoryStream((text.Length + 1) / 2);
		ByteEncoder.encoder.EncodeText(text, memoryStream);
		return memoryStream.ToArray();
	}

	public static int DecodeHexToStream(string text, Stream output)
	{
		return ByteEncoder.encoder.EncodeText(text, output);
	}

	public static byte[] DecodeHexText(string text)
	{
		return ByteEncoder.encoder.DecodeString(text, 0, text.Length);
	}

	public static byte[] DecodeHexRange(string text, int offset, int length)
	{
		return ByteEncoder.encoder.DecodeString(text, offset, length);
	}
}
