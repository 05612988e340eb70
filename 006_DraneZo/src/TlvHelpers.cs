/*
 * Small builders and readers for ItemList tag-length-value items. They join the contents of two
 * child items, wrap data under tag 4 or tag 48, split a byte string into two integer items,
 * reverse byte order for integer encoding, and read certificate serial numbers.
 */
using System;
using System.Security.Cryptography.X509Certificates;
using System.Text;

internal static class TlvHelpers
{
	internal static byte[] Concatenate(ItemList value)
	{
		// Uses only the first two items: contents of 3 and 5 bytes give an 8-byte array, with the
		// second item's content copied at offset 3.
		byte[] array = new byte[value[0].GetContent().Length + value[1].GetContent().Length];
		Array.Copy(value[0].GetContent(), 0, array, 0, value[0].GetContent().Length);
		Array.Copy(value[1].GetContent(), 0, array, value[0].GetContent().Length, value[1].GetContent().Length);
		return array;
	}

	internal static byte[] Concatenate(byte[] value)
	{
		// Same as the overload above, after the raw bytes are parsed into an ItemList.
		ItemList list = new ItemList(value);
		byte[] array = new byte[list[0].GetContent().Length + list[1].GetContent().Length];
		Array.Copy(list[0].GetContent(), 0, array, 0, list[0].GetContent().Length);
		Array.Copy(list[1].GetContent(), 0, array, list[0].GetContent().Length, list[1].GetContent().Length);
		return array;
	}

	internal static ItemList WrapInOctetString(ItemList item)
	{
		return new ItemList((byte)4, item);
	}

	internal static ItemList WrapInOctetString(byte[] item)
	{
		return new ItemList((byte)4, item);
	}

	internal static ItemList SplitIntoHalves(byte[] item)
	{
		ItemList list = new ItemList((byte)48);
		// Each half gets length/2 bytes, so a 64-byte input yields two 32-byte integer items
		// inside a tag 48 item.
		int num = item.Length / 2;
		list.Add(new ItemList(TagClass.Integer, TlvHelpers.CopyRange(item, 0, num)));
		list.Add(new ItemList(TagClass.Integer, TlvHelpers.CopyRange(item, num, num)));
		return list;
	}

	private static byte[] CopyRange(byte[] item, int startIndex, int length)
	{
		byte[] array = new byte[length];
		Array.Copy(item, startIndex, array, 0, length);
		return array;
	}

	internal static bool TryGetAscii(ItemList item, out string content)
	{
		// Only tag 134 is accepted; any other tag gives false and an empty string.
		bool flag = item.GetTag() != 134;
		bool result;
		if (flag)
		{
			content = string.Empty;
			result = false;
		}
		else
		{
			content = Encoding.ASCII.GetString(item.GetContent());
			result = true;
		}
		return result;
	}

	internal static ItemList AsciiZero()
	{
		return new ItemList((byte)48);
	}

	internal static ItemList AsciiOne()
	{
		return new ItemList((byte)49);
	}

	internal static ItemList EncodeReversedBytes(IEncodable data)
	{
		byte[] array = data.ToByteArray();
		Array.Reverse(array);
		return new ItemList(TagClass.Integer, array);
	}

	internal static ItemList EncodeReversedBytes(int value)
	{
		// BitConverter follows the machine's byte order. On a little-endian machine, reversing
		// turns 258 from 02 01 00 00 into 00 00 01 02, with the most significant byte first.
		byte[] bytes = BitConverter.GetBytes(value);
		Array.Reverse(bytes);
		return new ItemList(TagClass.Integer, bytes);
	}

	internal static int GetSerialNumberInt(X509Certificate2 certificate)
	{
		byte[] serialNumber = certificate.GetSerialNumber();
		// GetSerialNumber returns the serial with its least significant byte first. Short serials
		// are padded with zero bytes at the end, and only the first four bytes are read: 01 02
		// becomes 01 02 00 00, which is 513 on a little-endian machine.
		bool flag = serialNumber.Length < 4;
		if (flag)
		{
			Array.Resize<byte>(ref serialNumber, 4);
		}
		return BitConverter.ToInt32(serialNumber, 0);
	}

	internal static ItemList GetSerialNumberTlv(X509Certificate2 certificate)
	{
		byte[] serialNumber = certificate.GetSerialNumber();
		// Reversing puts the little-endian serial into most-significant-first order for the
		// integer item.
		Array.Reverse(serialNumber);
		return new ItemList(TagClass.Integer, serialNumber);
	}
}
