/*
 * Carries an index, a name, a position and a packed flags word. Bits 0–5 are independent options
 * read and written by the Option overload pairs, and bits 8–15 hold a level.
 */
using System;
using Aspose.Cells;

internal sealed class Header
{
	internal int Index;

	internal string Name;

	internal int flags;

	/// <summary>
	/// -1 means no position has been set.
	/// </summary>
	internal int Position = -1;

	internal Header()
	{
	}

	/// <summary>
	/// Copies every field; the copy options argument is not consulted.
	/// </summary>
	internal void CopyFrom(Header c, Aspose.Cells.CopyOptions e)
	{
		Index = c.Index;
		Name = c.Name;
		Position = c.Position;
		flags = c.flags;
	}

	internal bool Option1()
	{
		return (flags & 1) != 0;
	}

	internal void Option1(bool c)
	{
		if (c)
		{
			flags |= 1;
		}
		else
		{
			// -2 is ~1, so only bit 0 is cleared; each of the other setters uses the complement of
			// its own bit.
			flags &= -2;
		}
	}

	internal bool Option2()
	{
		return (flags & 2) != 0;
	}

	internal void Option2(bool c)
	{
		if (c)
		{
			flags |= 2;
		}
		else
		{
			flags &= -3;
		}
	}

	internal bool Option4()
	{
		return (flags & 4) != 0;
	}

	internal void Option4(bool c)
	{
		if (c)
		{
			flags |= 4;
		}
		else
		{
			flags &= -5;
		}
	}

	internal bool Option8()
	{
		return (flags & 8) != 0;
	}

	internal void Option8(bool c)
	{
		if (c)
		{
			flags |= 8;
		}
		else
		{
			flags &= -9;
		}
	}

	internal bool Option32()
	{
		return (flags & 0x20) != 0;
	}

	internal void Option32(bool c)
	{
		if (c)
		{
			flags |= 32;
		}
		else
		{
			flags &= -33;
		}
	}

	internal bool Option16()
	{
		return (flags & 0x10) != 0;
	}

	internal void Option16(bool c)
	{
		if (c)
		{
			flags |= 16;
		}
		else
		{
			flags &= -17;
		}
	}

	internal int GetLevel()
	{
		return (flags >> 8) & 0xFF;
	}

	internal void SetLevel(int c)
	{
		// -65281 is ~0xFF00, which clears the level bits first; c is not masked, so a level above
		// 255 spills into bit 16 and up, and GetLevel returns only its low 8 bits.
		flags &= -65281;
		flags |= c << 8;
	}
}
