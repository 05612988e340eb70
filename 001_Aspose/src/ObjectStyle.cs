/// <summary>
/// Holds an index, a label, two boolean markers and a flags bit set with paired get and set methods
/// for seven bits. The default flags value 60 is 4+8+16+32: printable, locked, protected and
/// selected are on, and enabled and expanded are off. Bit 2 is clear, so visible is on. Visible is
/// the one inverted bit: setting bit 2 means hidden.
/// </summary>
internal sealed class ObjectStyle
{
	internal int Index;

	internal string Label;

	internal bool IsDefault;

	internal bool IsEmpty;

	internal int flags = 60;

	public ObjectStyle()
	{
	}

	/// <summary>
	/// Copies every field, including the whole flags word, so the copy matches all seven flag
	/// states.
	/// </summary>
	internal void CopyFrom(ObjectStyle c)
	{
		Index = c.Index;
		Label = c.Label;
		IsDefault = c.IsDefault;
		IsEmpty = c.IsEmpty;
		flags = c.flags;
	}

	internal bool Enabled()
	{
		return (flags & 1) != 0;
	}

	internal void Enabled(bool c)
	{
		if (c)
		{
			flags |= 1;
		}
		else
		{
			flags &= -2;
		}
	}

	internal bool Visible()
	{
		// Inverted test: Visible is true when bit 2 is clear, and Visible(false) sets that bit.
		return (flags & 2) == 0;
	}

	internal void Visible(bool c)
	{
		if (c)
		{
			flags &= -3;
		}
		else
		{
			flags |= 2;
		}
	}

	internal bool Printable()
	{
		return (flags & 4) != 0;
	}

	internal void Printable(bool c)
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

	internal bool Locked()
	{
		return (flags & 8) != 0;
	}

	internal void Locked(bool c)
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

	internal bool Protected()
	{
		return (flags & 0x10) != 0;
	}

	internal void Protected(bool c)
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

	internal bool Selected()
	{
		return (flags & 0x20) != 0;
	}

	internal void Selected(bool c)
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

	internal bool Expanded()
	{
		return (flags & 0x40) != 0;
	}

	internal void Expanded(bool c)
	{
		if (c)
		{
			flags |= 64;
		}
		else
		{
			flags &= -65;
		}
	}
}
