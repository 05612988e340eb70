/// <summary>
/// Keeps rendering condition flags in which three pairs exclude each other: setting Enabled or
/// Bordered true clears the other, and the same holds for Filled with Shadowed and Clipped with
/// Rotated. Opacity returns the stored value only when Shadowed with a negative value or Filled
/// with a positive one, and 0 otherwise. HasNoConditions is true when Bordered, Clipped, Rotated
/// and Hidden are off and no nonzero opacity is stored while Filled or Shadowed is on; Enabled and
/// Level do not affect it. CopyConditions assigns through the setters, so the exclusions apply,
/// copies the filtered Opacity and leaves Level untouched.
/// </summary>
internal sealed class SolidPen : IRenderOptions
{
	private bool enabled = false;

	private bool bordered = false;

	private bool filled = false;

	private bool shadowed = false;

	private double opacity = 0.0;

	private bool clipped = false;

	private bool rotated = false;

	private bool hidden = false;

	private int level = 0;

	public SolidPen()
	{
	}

	public bool Enabled
	{
		get
		{
			return this.enabled;
		}
		set
		{
			this.enabled = value;
			if (this.enabled)
			{
				this.bordered = false;
			}
		}
	}

	public bool Bordered
	{
		get
		{
			return this.bordered;
		}
		set
		{
			this.bordered = value;
			if (this.bordered)
			{
				this.enabled = false;
			}
		}
	}

	public bool Filled
	{
		get
		{
			return this.filled;
		}
		set
		{
			this.filled = value;
			if (this.filled)
			{
				this.shadowed = false;
			}
		}
	}

	public bool Shadowed
	{
		get
		{
			return this.shadowed;
		}
		set
		{
			this.shadowed = value;
			if (this.shadowed)
			{
				this.filled = false;
			}
		}
	}

	public double Opacity
	{
		get
		{
			if (this.Shadowed && this.opacity < 0.0)
			{
				return this.opacity;
			}
			if (this.Filled && this.opacity > 0.0)
			{
				return this.opacity;
			}
			return 0.0;
		}
		set
		{
			this.opacity = value;
		}
	}

	public bool Clipped
	{
		get
		{
			return this.clipped;
		}
		set
		{
			this.clipped = value;
			if (this.clipped)
			{
				this.rotated = false;
			}
		}
	}

	public bool Rotated
	{
		get
		{
			return this.rotated;
		}
		set
		{
			this.rotated = value;
			if (this.rotated)
			{
				this.clipped = false;
			}
		}
	}

	public int Level
	{
		get
		{
			return this.level;
		}
		set
		{
			this.level = value;
		}
	}

	public bool Hidden
	{
		get
		{
			return this.hidden;
		}
		set
		{
			this.hidden = value;
		}
	}

	internal bool HasNoConditions()
	{
		if (this.bordered)
		{
			return false;
		}
		if (this.filled || this.shadowed)
		{
			if (this.opacity != 0.0)
			{
				return false;
			}
		}
		if (this.clipped)
		{
			return false;
		}
		if (this.rotated)
		{
			return false;
		}
		if (this.hidden)
		{
			return false;
		}
		return true;
	}

	internal static void CopyConditions(IRenderOptions source, IRenderOptions target)
	{
		target.Enabled = source.Enabled;
		target.Bordered = source.Bordered;
		target.Filled = source.Filled;
		target.Shadowed = source.Shadowed;
		target.Opacity = source.Opacity;
		target.Clipped = source.Clipped;
		target.Rotated = source.Rotated;
		target.Hidden = source.Hidden;
	}
}
