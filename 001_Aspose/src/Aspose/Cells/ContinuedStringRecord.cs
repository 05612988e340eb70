/*
 * Writes a string as a tagged record and splits the encoded bytes across continuation blocks when
 * they would not fit in one. The constructor encodes the text with StringCodec.acha and notes
 * whether each character took exactly one byte. Serialize writes a 7-byte header holding the
 * payload length, the character count and a flag byte, which is 1 for wide data. The data bytes
 * follow the header.
 */
using System;

namespace Aspose.Cells
{
	internal sealed class ContinuedStringRecord : TaggedBlock
	{
		private int stringLength;

		private bool isSingleByte = true;

		internal ContinuedStringRecord(string text)
		{
			base.SetTag(519);
			Data = StringCodec.acha(text);
			stringLength = text.Length;
			if (Data != null)
			{
				isSingleByte = Data.Length == text.Length;
			}
		}

		/// <summary>
		/// Null data writes a bare header whose length field is 3 and whose count is zero. When 3
		/// plus the data length reaches 8224, the first chunk holds 8221 single-byte or 8220 wide
		/// bytes. Each later chunk holds up to 8223 or 8222 bytes behind a 5-byte header carrying
		/// its own length. Example: 10000 single-byte bytes produce a first record of length 8224
		/// and one continuation of 1779 bytes with length field 1780.
		/// </summary>
		internal override void Serialize(BinaryStreamWriter writeStream)
		{
			if (Data == null)
			{
				Data = new byte[7];
				Data[0] = 7;
				Data[1] = 2;
				Data[2] = 3;
				writeStream.WriteBytes(Data);
				return;
			}
			int num = 3 + Data.Length;
			if (num >= 8224)
			{
				int num2 = ((!isSingleByte) ? 8220 : 8221);
				int num3 = ((!isSingleByte) ? 8222 : 8223);
				byte[] array = new byte[7];
				array[0] = 7;
				array[1] = 2;
				System.Array.Copy(BitConverter.GetBytes(stringLength), 0, array, 4, 2);
				if (!isSingleByte)
				{
					array[6] = 1;
				}
				System.Array.Copy(BitConverter.GetBytes(3 + num2), 0, array, 2, 2);
				writeStream.WriteBytes(array);
				writeStream.WriteBytesRange(Data, 0, num2);
				int num4 = num2;
				byte[] array2 = new byte[5];
				array2[0] = 60;
				if (!isSingleByte)
				{
					array2[4] = 1;
				}
				while (num4 < Data.Length)
				{
					if (num3 > Data.Length - num4)
					{
						num3 = Data.Length - num4;
					}
					System.Array.Copy(BitConverter.GetBytes(1 + num3), 0, array2, 2, 2);
					writeStream.WriteBytes(array2);
					writeStream.WriteBytesRange(Data, num4, num3);
					num4 += num3;
				}
			}
			else
			{
				byte[] array3 = new byte[7];
				array3[0] = 7;
				array3[1] = 2;
				System.Array.Copy(BitConverter.GetBytes(3 + Data.Length), 0, array3, 2, 2);
				System.Array.Copy(BitConverter.GetBytes(stringLength), 0, array3, 4, 2);
				if (!isSingleByte)
				{
					array3[6] = 1;
				}
				writeStream.WriteBytes(array3);
				writeStream.WriteBytes(Data);
			}
		}
	}
}
