/*
 * Holds the flag word and two optional trailing bytes of a drawing record, and converts them to
 * and from bytes. ReadFrom takes Length from byte 12 and Flags from offset 16. Reserved1 is read
 * only when Length exceeds 20, and Reserved2 only when it exceeds 21. ToBytes writes a four-byte
 * prefix and then the same layout starting at offset 4. In Flags, bit 0x2 is locked, 0x4 is
 * visible and bits 0x30 are the display type.
 */
using System;
using Aspose.Cells;

internal sealed class DrawingHeader
{
	internal int Flags;
	internal byte Reserved2;
	internal byte Reserved1 = 30;
	internal int Length = 21;

	public DrawingHeader()
	{

	}

	internal void CopyFrom(DrawingHeader src)
	{
		this.Flags = src.Flags;
		this.Reserved1 = src.Reserved1;
		this.Reserved2 = src.Reserved2;
		this.Length = src.Length;
	}

	internal void ReadFrom(byte[] data)
	{
		this.Length = data[12];
		this.Flags = BitConverter.ToInt32(data, 16);
		if (this.Length > 20)
			this.Reserved1 = data[20];
		if (this.Length > 21)
			this.Reserved2 = data[21];

	}

	internal byte[] ToBytes()
	{
		// Example: with the default Length of 21, 25 bytes are made. Reserved1 lands at index 24
		// and Reserved2 is not written.
		byte[] data = new byte[Length + 4];
		data[0] = 0x63;
		data[1] = 0x08;
		data[2] = (byte)Length;

		// The record starts at offset 4; bytes not set below stay zero.
		int i = 4;
		{
			data[i] = 0x63;
			data[i + 1] = 0x08;
			data[i + 12] = (byte)Length;
			Array.Copy(BitConverter.GetBytes(this.Flags), 0, data, i + 16, 4);
			if (Length > 20)
			{
				data[i + 20] = this.Reserved1;
			}
			if (Length > 21)
			{
				data[i + 21] = this.Reserved2;
			}
		}	

		return data;
	}



	/// <summary>
	/// IsLocked and IsLockedFlag, and their setters, all use the same bit 0x2.
	/// </summary>
	internal bool IsLocked()
	{
		return (Flags & 2) != 0;
	}

	internal void SetLocked(bool b)
	{
		if (b)
		{
			Flags |= 0x2;
		}
		else
		{
			Flags &= ~0x2;
		}
	}

	internal bool IsLockedFlag()
	{
		return (Flags & 2) != 0;
	}

	internal void SetLockedFlag(bool b)
	{
		if (b)
		{
			Flags |= 0x2;
		}
		else
		{
			Flags &= ~0x2;
		}
	}

	internal bool IsVisible()
	{
		return (Flags & 4) != 0;
	}

	internal void SetVisible(bool b)
	{
		if (b)
		{
			Flags |= 0x4;
		}
		else
		{
			Flags &= ~0x4;
		}
	}

	internal ShapeDisplayType GetDisplayType()
	{
		// Only bits 0x30 count; the pattern 0x30 falls to the default case and reads as All.
		switch (Flags & 0x30)
		{
			case 0x00:
				return ShapeDisplayType.All;
			case 0x10:
				return ShapeDisplayType.Placeholders;
			case 0x20:
				return ShapeDisplayType.None;
			default:
				return ShapeDisplayType.All;
		}
	}

	internal void SetDisplayType(ShapeDisplayType op)
	{
		// Both bits are cleared first, so All leaves them at zero.
		Flags &= ~0x30;
		switch (op)
		{
			case ShapeDisplayType.All:
				break;
			case ShapeDisplayType.Placeholders:
				Flags |= 0x10;
				break;
			case ShapeDisplayType.None:
				Flags |= 0x20;
				break;
		}
	}
}
