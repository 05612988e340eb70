/*
 * Holds an id, an item list and two 2-bit modes packed into one flags byte: the ref mode in bits
 * 2–3 and the address mode in bits 0–1.
 */
using System.Collections;
namespace Aspose.Cells;

internal sealed class FlagHolder
{
	internal int id;

	internal ArrayList items;

	/// <summary>
	/// 5 is binary 0101, so the defaults read back as Left (bits 2–3 = 01) and Down (bits 0–1 =
	/// 01).
	/// </summary>
	internal byte flags = 5;

	internal FlagHolder()
	{
		items = new ArrayList();
	}

	internal CellPositionKind GetRefMode()
	{
		switch ((flags & 12) >> 2)
		{
		case 0:
			return CellPositionKind.Center;
		case 1:
			return CellPositionKind.Left;
		case 2:
			return CellPositionKind.Right;
		case 3:
			return CellPositionKind.Fill;
		default:
			return CellPositionKind.Left;
		}
	}

	internal void SetRefMode(CellPositionKind kind)
	{
		// Center and any unlisted kind leave b at 0, which reads back as Center.
		byte b = 0;
		switch (kind)
		{
		case CellPositionKind.Left:
			b = 1;
			break;
		case CellPositionKind.Right:
			b = 2;
			break;
		case CellPositionKind.Fill:
			b = 3;
			break;
		}
		// Keeps bits 0, 1, 4 and 5 and clears the rest before the mode is written into bits 2–3.
		flags &= 0b00110011;
		flags |= (byte)(b << 2);
	}

	internal CellAlignmentKind GetAddressMode()
	{
		switch (flags & 3)
		{
		case 0:
			return CellAlignmentKind.Up;
		case 1:
			return CellAlignmentKind.Down;
		case 2:
			return CellAlignmentKind.Center;
		case 3:
			return CellAlignmentKind.Justify;
		default:
			return CellAlignmentKind.Down;
		}
	}

	internal void SetAddressMode(CellAlignmentKind kind)
	{
		byte b = 0;
		switch (kind)
		{
		case CellAlignmentKind.Up:
			b = 0;
			break;
		case CellAlignmentKind.Down:
			b = 1;
			break;
		case CellAlignmentKind.Center:
			b = 2;
			break;
		case CellAlignmentKind.Justify:
			b = 3;
			break;
		}
		// Keeps bits 2–5 and clears the rest before the mode is written into bits 0–1; unlisted
		// kinds write 0, which reads back as Up.
		flags &= 0b00111100;
		flags |= b;
	}
}
