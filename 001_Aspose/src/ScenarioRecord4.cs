/*
 * Turns one custom property into a record with tag 1048 and writes it in pieces of at most 8224
 * data bytes. Any bytes past the first piece go into follow-on records with tag 1084.
 */
using System;
using System.Text;
using Aspose.Cells.Properties;

#pragma warning disable CS1591 // Suppress XML comment warnings for internal classes
#pragma warning disable CS0108 // Suppress new keyword warnings
#pragma warning disable CS0114 // Suppress virtual method hiding warnings

internal sealed class ScenarioRecord4 : TaggedBlock
{
	internal static int Counter;

	private int length;

	[BoolFlagAttribute(true)]
	internal ScenarioRecord4(CustomProperty property)
	{
		SetTag(1048);
		string name = property.Name;
		byte[] value = property.cgun;
		// Layout: byte 0 stays 0, byte 1 is 16, bytes 2-5 hold the value length from BitConverter,
		// byte 6 holds the name length, the ASCII name starts at 7, then come the value bytes.
		// Only the low 8 bits of the name length are stored.
		length = 7 + name.Length + value.Length;
		Data = new byte[length];
		Data[1] = 16;
		Array.Copy(BitConverter.GetBytes(value.Length), 0, Data, 2, 4);
		Data[6] = (byte)name.Length;
		Array.Copy(Encoding.ASCII.GetBytes(name), 0, Data, 7, name.Length);
		Array.Copy(value, 0, Data, name.Length + 7, value.Length);
	}

	internal void WriteTo(BinaryStreamWriter writer)
	{
		// Data up to 8224 bytes fits in one record.
		if (length <= 8224)
		{
			SetSize((short)length);
			Serialize(writer);
			return;
		}
		// Example: a length of 20000 is written as 8224 bytes under tag 1048, 8224 under 1084,
		// then the final 3552 under 1084.
		byte[] array = new byte[4];
		Array.Copy(BitConverter.GetBytes(GetTag()), 0, array, 0, 2);
		Array.Copy(BitConverter.GetBytes((short)8224), 0, array, 2, 2);
		writer.WriteBytes(array);
		writer.WriteBytesRange(Data, 0, 8224);
		int offset = 8224;
		int remaining;
		while (true)
		{
			remaining = Data.Length - offset;
			if (remaining <= 8224)
			{
				break;
			}
			Array.Copy(BitConverter.GetBytes(1084), 0, array, 0, 2);
			Array.Copy(BitConverter.GetBytes((short)8224), 0, array, 2, 2);
			writer.WriteBytes(array);
			writer.WriteBytesRange(Data, offset, 8224);
			offset += 8224;
		}
		// remaining is between 1 and 8224 here, so its low two bytes hold it.
		Array.Copy(BitConverter.GetBytes(1084), 0, array, 0, 2);
		Array.Copy(BitConverter.GetBytes(remaining), 0, array, 2, 2);
		writer.WriteBytes(array);
		writer.WriteBytesRange(Data, offset, remaining);
	}
}
#pragma warning restore CS1591
#pragma warning restore CS0108
#pragma warning restore CS0114
