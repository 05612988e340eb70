/*
 * Builds the tag-2190 record that stores the collection's style count and its default table and
 * pivot style names, as a fixed 20-byte header followed by the names.
 */
using static adg;
using System;
using System.Text;
using Aspose.Cells.Tables;
/// <summary>
/// 表里面定义的表样式
/// </summary>
internal sealed class TableStylesRecord : TaggedBlock
{
	internal TableStylesRecord(TableStyleCollection styles)
	{
		SetTag(2190);
		SetSize(20);
		if (styles.DefaultTableStyleName != null)
		{
			// Each name adds two bytes per character, so "TableStyleMedium2" (17 chars) makes the
			// size 54.
			SetSize((short)(GetSize() + styles.DefaultTableStyleName.Length * 2));
		}
		if (styles.DefaultPivotStyleName != null)
		{
			SetSize((short)(GetSize() + styles.DefaultPivotStyleName.Length * 2));
		}
		byte[] buffer = new byte[GetSize()];
		Data = buffer;
		buffer[0] = 142;
		Data[1] = 8;
		Array.Copy(BitConverter.GetBytes(styles.Count + 144), 0, Data, 12, 4);
		int offset = 20;
		if (styles.DefaultTableStyleName != null)
		{
			// Bytes 16 and 18 hold the character counts; the table name is copied at offset 20,
			// and the pivot name follows it directly.
			Data[16] = (byte)styles.DefaultTableStyleName.Length;
			byte[] tableStyleBytes = Encoding.Unicode.GetBytes(styles.DefaultTableStyleName);
			Array.Copy(tableStyleBytes, 0, Data, offset, tableStyleBytes.Length);
			offset += tableStyleBytes.Length;
		}
		if (styles.DefaultPivotStyleName != null)
		{
			Data[18] = (byte)styles.DefaultPivotStyleName.Length;
			byte[] pivotStyleBytes = Encoding.Unicode.GetBytes(styles.DefaultPivotStyleName);
			Array.Copy(pivotStyleBytes, 0, Data, offset, pivotStyleBytes.Length);
			offset += pivotStyleBytes.Length;
		}
	}
}
