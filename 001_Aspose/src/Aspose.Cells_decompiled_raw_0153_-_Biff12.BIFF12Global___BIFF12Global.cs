/// <summary>
/// Packs a graphic style into one int: style in bits 0-3, border in bit 4, locked in bit 5, hidden
/// in bit 6, a background code in bits 8-10 and a border color code in bits 11-13. Each setter
/// clears its field before setting the new value.
/// </summary>
internal sealed class GraphicStyleFlags
{
	public GraphicStyleFlags()
	{
		// 1856 sets hidden and all three background bits; style is 0, and locked and border are
		// off.
		this.flags = 1856;
	}

	public ConversionMode GetStyle()
	{
		return (ConversionMode)(this.flags & 15);
	}

	public void SetStyle(ConversionMode style)
	{
		this.flags &= -16;
		this.flags |= (byte)style;
	}

	public bool IsLocked()
	{
		return (this.flags & 32) != 0;
	}

	public void SetLocked(bool value)
	{
		if (value)
		{
			this.flags |= 32;
			return;
		}
		this.flags &= -33;
	}

	public bool IsHidden()
	{
		return (this.flags & 64) != 0;
	}

	public void SetHidden(bool value)
	{
		if (value)
		{
			this.flags |= 64;
			return;
		}
		this.flags &= -65;
	}

	public ErrorValue GetBackground()
	{
		return ErrorValue.agsl((this.flags >> 8) & 7);
	}

	public void SetBackground(ErrorValue value)
	{
		if (value == null)
		{
			// A null background is stored as code 7, with every bit of the field set.
			this.flags |= 1792;
			return;
		}
		this.flags &= -1793;
		this.flags |= value.agsp() << 8;
	}

	public void SetBorder(bool value, ErrorValue color)
	{
		if (value)
		{
			this.flags |= 16;
			if (color == null)
			{
				this.flags |= 14336;
				return;
			}
			this.flags &= -14337;
			this.flags |= color.agsp() << 11;
			return;
		}
		// Turning the border off keeps the stored color bits.
		this.flags &= -17;
	}

	public bool HasBorder()
	{
		return (this.flags & 16) != 0;
	}

	public ErrorValue GetBorderColor()
	{
		return ErrorValue.agsl((this.flags >> 11) & 7);
	}

	private int flags = 1856;
}
