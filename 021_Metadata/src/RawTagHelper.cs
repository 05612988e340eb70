/*
 * Reads and writes RawTiffTag values through a ByteOrderConverter, so byte order follows the
 * converter. Numeric access picks 16- or 32-bit handling from ElementSize, treats out-of-line tags
 * as 32-bit, and throws GalnoRasMetadataException for other sizes.
 */
using System;
using System.Text;
using GalnoRas.Metadata;
using GalnoRas.Metadata.Exceptions;
using GalnoRas.Metadata.Formats.Raw;

internal static class RawTagHelper
{
	public static readonly Encoding Utf8Encoding = Encoding.UTF8;

	/// <summary>
	/// Byte size of a TIFF IFD with entryCount entries: a 2-byte count, 12 bytes per entry and a
	/// 4-byte next-IFD offset; 3 entries give 2 + 36 + 4 = 42.
	/// </summary>
	public static uint GetEntryOffset(ushort entryCount)
	{
		return (uint)(2 + entryCount * 12 + 4);
	}

	public static string ReadAsciiValue(RawTiffTag tag)
	{
		if (tag.Type != RawTagType.Ascii && tag.Type != RawTagType.Byte && tag.Type != RawTagType.Undefined)
		{
			throw new GalnoRasMetadataException(StringTable.GetTagName(-510299385), new ArgumentOutOfRangeException(StringTable.GetTagName(-510282729)));
		}
		ArgumentGuard.ThrowIfNull(tag.GetValueBytes(), StringTable.GetTagName(-510299424));
		// Decodes as UTF-8 and trims trailing NUL terminators, so bytes for "AB" followed by two
		// zeros yield "AB".
		return Encoding.UTF8.GetString(tag.GetValueBytes()).TrimEnd('\0');
	}

	public static void AddToValue(RawTiffTag tag, long delta, ByteOrderConverter converter)
	{
		uint value = ReadUnsignedValue(tag, converter);
		// Wraps modulo 2^32, so a negative delta subtracts: value 100 with delta -4 becomes 96.
		// For a 2-byte tag, a result above 0xFFFF makes WriteValue throw.
		WriteValue(tag, converter, (uint)((ulong)value + (ulong)delta));
	}

	public static uint ReadUnsignedValue(RawTiffTag tag, ByteOrderConverter converter)
	{
		if (tag.IsOutOfLine)
		{
			return converter.ReadUInt32Copy(tag.InlineValue);
		}
		if (tag.ElementSize == 2u)
		{
			return converter.ReadUInt16Copy(tag.InlineValue);
		}
		if (tag.ElementSize == 4u)
		{
			return converter.ReadUInt32Copy(tag.InlineValue);
		}
		throw new GalnoRasMetadataException(StringTable.GetTagName(-510299397), new ArgumentOutOfRangeException(StringTable.GetTagName(-510282729)));
	}

	public static uint ReadUnsignedFromBytes(byte[] bytes, ByteOrderConverter converter)
	{
		return converter.ReadUInt32Copy(bytes);
	}

	public static void WriteValue(RawTiffTag tag, ByteOrderConverter converter, uint value)
	{
		if (tag.IsOutOfLine)
		{
			tag.InlineValue = converter.GetBytes(value);
		}
		else if (tag.ElementSize == 2u)
		{
			if ((value & 0xFFFF0000u) != 0)
			{
				throw new GalnoRasMetadataException(StringTable.GetTagName(-510299426), new ArgumentOutOfRangeException(StringTable.GetTagName(-510266934)));
			}
			// Overwrites only the first two bytes of the existing InlineValue, whereas the 4-byte
			// and out-of-line branches replace the array.
			Array.Copy(converter.GetBytes((ushort)value), tag.InlineValue, 2);
		}
		else if (tag.ElementSize == 4u)
		{
			tag.InlineValue = converter.GetBytes(value);
		}
		else
		{
			throw new GalnoRasMetadataException(StringTable.GetTagName(-510299397), new ArgumentOutOfRangeException(StringTable.GetTagName(-510282729)));
		}
	}
}
