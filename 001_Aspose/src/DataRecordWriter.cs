/*
 * Fills the payload of a record tagged 0x3C from raw bytes, from text, from two 16-bit values or
 * from a list of CellPoint entries; each setter sets Size to match the new Data buffer.
 */
using System;
using System.Collections;
using System.Text;

internal sealed class DataRecordWriter : TaggedBlock
{
	internal DataRecordWriter()
	{
		SetTag((short)0x3C);
	}

	internal void SetBytes(byte[] chPicBuffer, int iStartPos, int iBufLen)
	{
		SetSize((short)iBufLen);
		Data = new byte[iBufLen];
		Array.Copy(chPicBuffer, iStartPos, Data, 0, iBufLen);
	}

	/// <summary>
	/// Text whose UTF-16 high bytes are all zero is reduced to one byte per character with flag
	/// byte 0x00; any other text stays UTF-16 with flag byte 0x01. Each full chunk is serialized
	/// here, while the last chunk is left in Data for the caller.
	/// </summary>
	internal void SetString(string sInfo, BinaryStreamWriter writer)
	{
		byte[] chsTmp;
		int i;
		bool isWchar = true;

		chsTmp = Encoding.Unicode.GetBytes(sInfo);

		//compress if it is ANSI string
		for (i = 0; i < chsTmp.Length/2; i++ )
		{
			if (chsTmp[2*i+1] != 0)
			{
				isWchar = false;
				break;
			}
		}
		if (isWchar)
		{
			byte[] bytesTmp = new byte[sInfo.Length];
			for (i = 0; i < sInfo.Length; i++)
			{
				bytesTmp[i] = chsTmp[2*i];
			}
			chsTmp = bytesTmp;
		}

		int iStartPos = 0;
		int iRestBytes = 0;
		// Example: 9000 one-byte characters write one 8224-byte record holding 8223 characters,
		// leaving 777 bytes for a final record of size 778.
		while ((iRestBytes = ((chsTmp.Length - iStartPos))) > 8223)
		{
			if (isWchar)
			{
				SetSize(8224);
				Data = new byte[GetSize()];
				Data[0] = 0x00;
			}
			else
			{
				SetSize(8223);
				Data = new byte[GetSize()];
				Data[0] = 0x01;
			}
			Array.Copy(chsTmp, iStartPos, Data, 1, GetSize() - 1);
			iStartPos += GetSize() - 1;
			Serialize(writer);
		}

		SetSize((short)(iRestBytes + 1));
		Data = new byte[GetSize()];
		Data[0] = (byte)(isWchar ? 0x00 : 0x01);
		Array.Copy(chsTmp, iStartPos, Data, 1, GetSize() - 1);
	}

	internal void SetUInt16Pair(ushort usRowMaxNumber, ushort usMaxWidthType)
	{
		SetSize((short)16);
		Data = new byte[16];
		Array.Copy(BitConverter.GetBytes((ushort)usRowMaxNumber), 0, Data, 2, 2);
		Array.Copy(BitConverter.GetBytes((ushort)usMaxWidthType), 0, Data, 8, 2);
		Array.Copy(BitConverter.GetBytes((ushort)usRowMaxNumber), 0, Data, 10, 2);
	}

	internal void SetRecords(ArrayList hyperlinks)
	{
		SetSize((short)(hyperlinks.Count * 8));
		Data = new byte[GetSize()];
		int i = 0;
		foreach (CellPoint obj in hyperlinks)
		{
			Array.Copy(BitConverter.GetBytes((ushort)obj.bolb), 0, Data, i, 2);
			Array.Copy(BitConverter.GetBytes((ushort)obj.bolc), 0, Data, i + 2, 2);
			i += 8;
		}
	}
}//Class
