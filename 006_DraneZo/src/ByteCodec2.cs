/*
 * Static byte-array helpers that reject null input and pass the data to a new codec object on each
 * call. Compress hands the data to an LzssDecompressor. Both Decompress overloads hand it to an
 * Inflater2, and the second overload first creates the inflater with the caller's size estimate.
 */
using System;

internal sealed class ByteCodec2
{
	/// <summary>
	/// Compresses the specified data.
	/// </summary>
	/// <param name="data">Input data.</param>
	/// <returns>Compressed data.</returns>
	public static byte[] Compress(byte[] data)
	{
		if (data == null)
		{
			throw new ArgumentNullException(StringTable5.Lookup(-844870214));
		}

		LzssDecompressor codec = new LzssDecompressor();
		return codec.Decompress(data);
	}

	/// <summary>
	/// Decompresses the specified data.
	/// </summary>
	/// <param name="data">Input compressed data.</param>
	/// <returns>Decompressed data.</returns>
	public static byte[] Decompress(byte[] data)
	{
		if (data == null)
		{
			throw new ArgumentNullException(StringTable5.Lookup(-844870065));
		}

		Inflater2 inflater = new Inflater2();
		return inflater.agnl(data);
	}

	/// <summary>
	/// Decompresses the specified data.
	/// </summary>
	/// <param name="data">Input compressed data.</param>
	/// <param name="size">Estimated size of the result.</param>
	/// <returns>Decompressed data.</returns>
	public static byte[] Decompress(byte[] data, int size)
	{
		if (data == null)
		{
			throw new ArgumentNullException(StringTable5.Lookup(-844870060));
		}
		else if (size < 1)
		{
			// A size below 1, such as 0 or a negative number, is refused with ArgumentException
			// before any inflater is built.
			throw new ArgumentException(StringTable5.Lookup(-844870055), StringTable5.Lookup(-844870130));
		}

		Inflater2 inflater = new Inflater2(size);
		return inflater.agnl(data);
	}
}
