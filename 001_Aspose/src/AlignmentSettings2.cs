/// <summary>
/// Holds the alignment part of a cell style: horizontal and vertical alignment names,
/// justify-distributed, wrap, shrink-to-fit, rotation, indent, an extra indent and text direction.
/// A bit mask records which of five settable properties were explicitly assigned. Capture builds an
/// instance from a source Style and returns null when no alignment property is applied or modified.
/// ApplyTo writes back only the names that are non-null and the properties whose bit is set, so a
/// target style keeps any property this object never set. SameAs compares the names and the five
/// values, but not the bits, ExtraIndent, IsJustifyDistributed or the two enum fields.
/// </summary>
internal sealed class AlignmentSettings2
{
	/// <summary>
	/// Not tracked by modifiedFlags and not compared by SameAs; ApplyTo passes it to chyr only when
	/// it is nonzero and allowAnyIndent is true.
	/// </summary>
	internal int ExtraIndent;

	/// <summary>
	/// Text form of the horizontal alignment; null means unset, and ApplyTo then leaves the
	/// target's horizontal alignment as it is.
	/// </summary>
	internal string HorizontalName;

	internal bool IsJustifyDistributed;

	internal string VerticalName;

	private int rotation;

	private bool wrapText;

	private int indent;

	private bool shrinkToFit;

	private Aspose.Cells.TextDirectionType textDirection;

	internal Aspose.Cells.TextAlignmentType HorizontalAlignment;

	internal Aspose.Cells.TextAlignmentType VerticalAlignment;

	/// <summary>
	/// Bit mask of explicitly set properties: 1 wrap text, 2 indent, 4 rotation, 8 shrink to fit,
	/// 16 text direction. Only the setters set bits, and nothing clears them.
	/// </summary>
	private byte modifiedFlags;

	/// <summary>
	/// Copies the two alignment enums from style when it is non-null, otherwise they keep their
	/// default values. All modified bits start clear, so until a setter runs, ApplyTo writes only
	/// names and flags assigned directly.
	/// </summary>
	internal AlignmentSettings2(Aspose.Cells.Style style)
	{
		HorizontalName = null;
		VerticalName = null;
		rotation = 0;
		wrapText = false;
		indent = 0;
		shrinkToFit = false;
		if (style != null)
		{
			VerticalAlignment = style.VerticalAlignment;
			HorizontalAlignment = style.HorizontalAlignment;
		}
		// Starts as Context without setting its bit, so ApplyTo writes text direction only after
		// SetTextDirection has been called.
		textDirection = Aspose.Cells.TextDirectionType.Context;
	}

	public int GetRotation()
	{
		return rotation;
	}

	public void SetRotation(int value)
	{
		rotation = value;
		SetModified(Aspose.Cells.StyleModifyFlag.Rotation);
	}

	public bool GetWrapText()
	{
		return wrapText;
	}

	public void SetWrapText(bool value)
	{
		wrapText = value;
		SetModified(Aspose.Cells.StyleModifyFlag.WrapText);
	}

	public int GetIndent()
	{
		return indent;
	}

	public void SetIndent(int value)
	{
		indent = value;
		SetModified(Aspose.Cells.StyleModifyFlag.Indent);
	}

	public bool GetShrinkToFit()
	{
		return shrinkToFit;
	}

	public void SetShrinkToFit(bool value)
	{
		shrinkToFit = value;
		SetModified(Aspose.Cells.StyleModifyFlag.ShrinkToFit);
	}

	public Aspose.Cells.TextDirectionType GetTextDirection()
	{
		return textDirection;
	}

	public void SetTextDirection(Aspose.Cells.TextDirectionType value)
	{
		textDirection = value;
		SetModified(Aspose.Cells.StyleModifyFlag.TextDirection);
	}

	/// <summary>
	/// Any flag outside the five tracked ones reports false.
	/// </summary>
	private bool IsModified(Aspose.Cells.StyleModifyFlag flag)
	{
		switch (flag)
		{
		case Aspose.Cells.StyleModifyFlag.WrapText:
			return (modifiedFlags & 1) != 0;
		case Aspose.Cells.StyleModifyFlag.Indent:
			return (modifiedFlags & 2) != 0;
		case Aspose.Cells.StyleModifyFlag.Rotation:
			return (modifiedFlags & 4) != 0;
		case Aspose.Cells.StyleModifyFlag.ShrinkToFit:
			return (modifiedFlags & 8) != 0;
		case Aspose.Cells.StyleModifyFlag.TextDirection:
			return (modifiedFlags & 0x10) != 0;
		default:
			return false;
		}
	}

	/// <summary>
	/// Flags outside the five tracked ones are ignored.
	/// </summary>
	private void SetModified(Aspose.Cells.StyleModifyFlag flag)
	{
		switch (flag)
		{
		case Aspose.Cells.StyleModifyFlag.WrapText:
			modifiedFlags |= 1;
			break;
		case Aspose.Cells.StyleModifyFlag.Indent:
			modifiedFlags |= 2;
			break;
		case Aspose.Cells.StyleModifyFlag.Rotation:
			modifiedFlags |= 4;
			break;
		case Aspose.Cells.StyleModifyFlag.ShrinkToFit:
			modifiedFlags |= 8;
			break;
		case Aspose.Cells.StyleModifyFlag.TextDirection:
			modifiedFlags |= 16;
			break;
		}
	}

	/// <summary>
	/// other must be non-null; the names are compared with string ==, so two nulls count as equal.
	/// </summary>
	internal bool SameAs(AlignmentSettings2 other)
	{
		if (HorizontalName == other.HorizontalName && VerticalName == other.VerticalName && GetWrapText() == other.GetWrapText() && GetShrinkToFit() == other.GetShrinkToFit() && GetRotation() == other.GetRotation() && GetIndent() == other.GetIndent())
		{
			return GetTextDirection() == other.GetTextDirection();
		}
		return false;
	}

	internal void ApplyTo(Aspose.Cells.Style style, bool allowAnyIndent)
	{
		if (HorizontalName != null)
		{
			style.HorizontalAlignment = EnumStringConverter.ParseTextAlignment(HorizontalName);
		}
		if (IsJustifyDistributed)
		{
			style.IsJustifyDistributed = true;
		}
		if (VerticalName != null)
		{
			EnumStringConverter.ApplyVerticalAlignment(style, VerticalName);
		}
		if (IsModified(Aspose.Cells.StyleModifyFlag.WrapText))
		{
			style.IsTextWrapped = GetWrapText();
		}
		if (IsModified(Aspose.Cells.StyleModifyFlag.ShrinkToFit))
		{
			style.ShrinkToFit = GetShrinkToFit();
		}
		if (IsModified(Aspose.Cells.StyleModifyFlag.Rotation))
		{
			// Stored values from 0 to 90, 255 and negatives pass through unchanged; values above
			// 90 are turned back into negative angles, e.g. stored 135 gives 90 - 135 = -45,
			// undoing Capture's encoding of -45 as 135.
			if (GetRotation() == 255 || GetRotation() <= 90)
			{
				style.RotationAngle = GetRotation();
			}
			else
			{
				style.RotationAngle = 90 - GetRotation();
			}
		}
		// A flagged indent of 0 is never written. Without allowAnyIndent only 1..250 reaches chyq;
		// other values are dropped with no error.
		if (IsModified(Aspose.Cells.StyleModifyFlag.Indent) && GetIndent() != 0)
		{
			if (allowAnyIndent)
			{
				style.chyq(GetIndent());
			}
			else if (GetIndent() >= 0 && GetIndent() <= 250)
			{
				style.chyq(GetIndent());
			}
		}
		if (ExtraIndent != 0 && allowAnyIndent)
		{
			style.chyr(ExtraIndent);
		}
		if (IsModified(Aspose.Cells.StyleModifyFlag.TextDirection))
		{
			style.TextDirection = GetTextDirection();
		}
	}

	/// <summary>
	/// defaults only seeds the enum alignment fields through the constructor; every captured value
	/// comes from source.
	/// </summary>
	internal static AlignmentSettings2 Capture(Aspose.Cells.Style source, Aspose.Cells.Style defaults)
	{
		bool flag = source.IsAlignmentApplied;
		// When source itself has no alignment applied, the entry at index source.chyb in
		// source.chyv().cjfi() is checked instead, but only for 0 < chyb < yao(); index 0 or an
		// out-of-range index skips the lookup.
		if (!flag && source.chyb > 0 && source.chyb < source.chyv().cjfi().yao())
		{
			flag = source.chyv().cjfi().yan(source.chyb).IsAlignmentApplied;
		}
		if (flag)
		{
			// Full capture: all five properties go through their setters, so every bit is set and
			// ApplyTo later writes all of them, including values equal to the defaults.
			AlignmentSettings2 settings = new AlignmentSettings2(defaults);
			if (source.IsModified(Aspose.Cells.StyleModifyFlag.HorizontalAlignment))
			{
				settings.HorizontalName = EnumStringConverter.FormatTextAlignment(source.HorizontalAlignment);
			}
			if (source.IsJustifyDistributed)
			{
				settings.IsJustifyDistributed = true;
			}
			if (source.IsModified(Aspose.Cells.StyleModifyFlag.VerticalAlignment))
			{
				settings.VerticalName = EnumStringConverter.FormatVerticalAlignment(source.VerticalAlignment);
			}
			int rotationAngle = source.RotationAngle;
			// A negative angle is stored as 90 minus it, e.g. -30 becomes 120, so any stored value
			// above 90 stands for a negative angle.
			if (rotationAngle >= 0)
			{
				settings.SetRotation(rotationAngle);
			}
			else
			{
				settings.SetRotation(90 - rotationAngle);
			}
			settings.SetWrapText(source.IsTextWrapped);
			settings.SetIndent(source.IndentLevel);
			settings.ExtraIndent = source.chyz();
			settings.SetShrinkToFit(source.ShrinkToFit);
			settings.SetTextDirection(source.TextDirection);
			settings.HorizontalAlignment = source.HorizontalAlignment;
			settings.VerticalAlignment = source.VerticalAlignment;
			return settings;
		}
		// Partial capture: copies only the properties source reports as modified.
		if (source.IsModified(Aspose.Cells.StyleModifyFlag.AlignmentSettings))
		{
			AlignmentSettings2 partial = new AlignmentSettings2(defaults);
			bool changed = false;
			if (source.IsModified(Aspose.Cells.StyleModifyFlag.HorizontalAlignment))
			{
				partial.HorizontalName = EnumStringConverter.FormatTextAlignment(source.HorizontalAlignment);
				// Unlike the full path, justify-distributed is copied here only together with a
				// modified horizontal alignment.
				if (source.IsJustifyDistributed)
				{
					partial.IsJustifyDistributed = true;
				}
				changed = true;
			}
			if (source.IsModified(Aspose.Cells.StyleModifyFlag.VerticalAlignment))
			{
				partial.VerticalName = EnumStringConverter.FormatVerticalAlignment(source.VerticalAlignment);
				changed = true;
			}
			if (source.IsModified(Aspose.Cells.StyleModifyFlag.Rotation))
			{
				int rotationAngle2 = source.RotationAngle;
				if (rotationAngle2 >= 0)
				{
					partial.SetRotation(rotationAngle2);
				}
				else
				{
					partial.SetRotation(90 - rotationAngle2);
				}
				changed = true;
			}
			if (source.IsModified(Aspose.Cells.StyleModifyFlag.WrapText))
			{
				partial.SetWrapText(source.IsTextWrapped);
				changed = true;
			}
			if (source.IsModified(Aspose.Cells.StyleModifyFlag.Indent))
			{
				// Indent and ExtraIndent travel together under the Indent flag.
				partial.SetIndent(source.IndentLevel);
				partial.ExtraIndent = source.chyz();
				changed = true;
			}
			if (source.IsModified(Aspose.Cells.StyleModifyFlag.ShrinkToFit))
			{
				partial.SetShrinkToFit(source.ShrinkToFit);
				changed = true;
			}
			if (source.IsModified(Aspose.Cells.StyleModifyFlag.TextDirection))
			{
				partial.SetTextDirection(source.TextDirection);
				changed = true;
			}
			// The AlignmentSettings flag can be set while no single property is, and then the
			// result is null.
			if (changed)
			{
				return partial;
			}
		}
		return null;
	}
}
