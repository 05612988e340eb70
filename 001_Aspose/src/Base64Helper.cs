/*
 * Static helpers that convert between raw bytes and Base64, either as a .NET string or as bytes of
 * Base64 text produced by TextCodec2. The range overloads take an offset and length and pass them
 * to Convert, which throws if they fall outside the array. The Write* methods encode or decode
 * first, then copy the whole result to the stream.
 */
using System;
using System.IO;

internal sealed class Base64Helper
{
	/// <summary>
	/// A private constructor with only static members means the class is never instantiated.
	/// </summary>
	private Base64Helper()
	{
	}

	public static string EncodeToBase64(byte[] data)
	{
		return Convert.ToBase64String(data, 0, data.Length);
	}

	public static string EncodeRangeToBase64(byte[] data, int offset, int length)
	{
		return Convert.ToBase64String(data, offset, length);
	}

	public static byte[] EncodeToBytes(byte[] data)
	{
		return EncodeRangeToBytes(data, 0, data.Length);
	}

	public static byte[] EncodeRangeToBytes(byte[] data, int offset, int length)
	{
		// Base64 text is built first and then turned into bytes by TextCodec2, so the byte form
		// depends on that codec.
		return TextCodec2.GetBytes(Convert.ToBase64String(data, offset, length));
	}

	/// <summary>
	/// Returns the count of encoded bytes written, which is four per three input bytes, rounded up;
	/// 5 input bytes give 8.
	/// </summary>
	public static int WriteBase64(byte[] data, Stream stream)
	{
		byte[] array = EncodeToBytes(data);
		stream.Write(array, 0, array.Length);
		return array.Length;
	}

	public static int WriteRangeBase64(byte[] data, int offset, int length, Stream stream)
	{
		byte[] array = EncodeRangeToBytes(data, offset, length);
		stream.Write(array, 0, array.Length);
		return array.Length;
	}

	public static byte[] DecodeBase64(byte[] data)
	{
		return DecodeRangeBase64(data, 0, data.Length);
	}

	public static byte[] DecodeRangeBase64(byte[] data, int offset, int length)
	{
		// Reverses EncodeRangeToBytes: the byte range goes back to text through TextCodec2 before
		// decoding, and invalid Base64 makes Convert throw a FormatException.
		return Convert.FromBase64String(TextCodec2.GetString(data, offset, length));
	}

	public static byte[] DecodeBase64Text(string text)
	{
		return Convert.FromBase64String(text);
	}

	/// <summary>
	/// Returns the number of decoded bytes written, not the length of the text.
	/// </summary>
	public static int WriteDecodedBase64(string text, Stream stream)
	{
		byte[] array = DecodeBase64Text(text);
		stream.Write(array, 0, array.Length);
		return array.Length;
	}
}
